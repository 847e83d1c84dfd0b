/*
 * Request message, marked blocking, for a product sales by time frame report file, selecting a
 * date range, PosGroupsIds, a TimeFrameName and a TimeFrameGroupId, with a delivery-note switch.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductSalesByTimeFrameFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// TimeFrameName starts empty and TimeFrameGroupId at 0; FileType is not assigned, so it
        /// keeps ReportFileType's default value.
        /// </summary>
        public GetProductSalesByTimeFrameFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            TimeFrameName = string.Empty;
            TimeFrameGroupId = 0;
            IncludeDeliveryNotes = false;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public string TimeFrameName { get; set; }
        public ReportFileType FileType { get; set; }
        public int TimeFrameGroupId { get; set; }
        public bool IncludeDeliveryNotes { get; set; }
    }
}

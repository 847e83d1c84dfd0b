/*
 * Request message, marked blocking, for a tickets by time frame report file over a date range,
 * PosGroupsIds and a TimeFrameGroupId, with a delivery-note switch.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetTicketsByTimeFrameFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Defaults: MinValue dates, an empty group array, PDF file type, TimeFrameGroupId 0 and
        /// delivery notes off.
        /// </summary>
        public GetTicketsByTimeFrameFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            FileType = ReportFileType.PDF;
            TimeFrameGroupId = 0;
            IncludeDeliveryNotes = false;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public ReportFileType FileType { get; set; }
        public int TimeFrameGroupId { get; set; }
        public bool IncludeDeliveryNotes { get; set; }
    }
}

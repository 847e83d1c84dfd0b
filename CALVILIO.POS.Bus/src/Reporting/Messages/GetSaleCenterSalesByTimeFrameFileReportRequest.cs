/*
 * Request message, marked blocking, for a sale center sales by time frame report file, selecting a
 * date range, PosGroupsIds, a TimeFrameName and a TimeFrameGroupId.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetSaleCenterSalesByTimeFrameFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Defaults: MinValue dates, no groups, an empty TimeFrameName, TimeFrameGroupId 0 and
        /// FileType PDF.
        /// </summary>
        public GetSaleCenterSalesByTimeFrameFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            TimeFrameName = string.Empty;
            FileType = ReportFileType.PDF;
            TimeFrameGroupId = 0;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public string TimeFrameName { get; set; }
        public ReportFileType FileType { get; set; }
        public int TimeFrameGroupId { get; set; }
    }
}

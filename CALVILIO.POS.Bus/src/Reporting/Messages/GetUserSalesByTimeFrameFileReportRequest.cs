/*
 * Bus message carrying the parameters of a user sales by time frame file report: a From/To date
 * range, PosGroupsIds, a time frame name and group id, and the output FileType.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetUserSalesByTimeFrameFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// No property starts null: both dates are DateTime.MinValue, the id array and name are
        /// empty, output is PDF and the group id is 0.
        /// </summary>
        public GetUserSalesByTimeFrameFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[] { };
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

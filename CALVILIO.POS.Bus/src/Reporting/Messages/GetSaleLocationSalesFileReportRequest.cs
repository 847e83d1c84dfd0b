/*
 * Request message, marked blocking, for a sale location sales report file limited by a date range
 * and PosGroupsIds.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetSaleLocationSalesFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// A new instance has MinValue dates, an empty group list and PDF as the file type.
        /// </summary>
        public GetSaleLocationSalesFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            FileType = ReportFileType.PDF;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public ReportFileType FileType { get; set; }
    }
}

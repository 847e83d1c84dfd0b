/*
 * Request message, marked blocking, for a menu sales report file covering a date range and
 * PosGroupsIds, with switches for menu details and delivery notes.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetMenuSalesFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Defaults: both dates at DateTime.MinValue, an empty group list, both switches off and
        /// FileType set to PDF.
        /// </summary>
        public GetMenuSalesFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            ShowMenuDetails = false;
            FileType = ReportFileType.PDF;
            IncludeDeliveryNotes = false;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public bool ShowMenuDetails { get; set; }
        public ReportFileType FileType { get; set; }
        public bool IncludeDeliveryNotes { get; set; }
    }
}

/*
 * Request message, marked blocking, asking for an invoices-by-customer report file over a date
 * range, limited by PosGroupsIds and a customer text filter, with a surcharge switch and a chosen
 * file type.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetInvoicesByCustomerFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// Every reference member starts non-null: From and To are DateTime.MinValue, PosGroupsIds
        /// and CustomerFilterText are empty, and FileType is PDF.
        /// </summary>
        public GetInvoicesByCustomerFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[0];
            CustomerFilterText = string.Empty;
            ShowSurcharge = false;
            FileType = ReportFileType.PDF;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int[] PosGroupsIds { get; set; }
        public string CustomerFilterText { get; set; }
        public bool ShowSurcharge { get; set; }
        public ReportFileType FileType { get; set; }
    }
}

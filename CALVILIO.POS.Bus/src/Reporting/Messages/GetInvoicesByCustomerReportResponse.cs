namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get response for invoices by customer report
    /// </summary>
    [TypeScriptMessage]
    public class GetInvoicesByCustomerReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetInvoicesByCustomerReportResponse()
        {
            // Report is created eagerly so the client never sees a null report.
            Report = new InvoicesByCustomerReportDTO();
        }

        /// <summary>
        /// Gets and sets the invoices by customer report
        /// </summary>
        public InvoicesByCustomerReportDTO Report { get; set; }
    }
}

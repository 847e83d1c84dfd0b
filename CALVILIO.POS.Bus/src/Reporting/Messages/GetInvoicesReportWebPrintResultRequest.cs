namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get web print result invoices report request
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetInvoicesReportWebPrintResultRequest : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetInvoicesReportWebPrintResultRequest()
        {
            // This request carries the rows and summary to print rather than filters. Both start
            // non-null so an empty print is still valid input.
            Invoices = new InvoiceInListDTO[0];
            Summary = new InvoicesSummaryDTO();
        }

        /// <summary>
        /// Gets and sets the invoices
        /// </summary>
        public InvoiceInListDTO[] Invoices { get; set; }

        /// <summary>
        /// Gets and sets the summary
        /// </summary>
        public InvoicesSummaryDTO Summary { get; set; }
    }
}

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Printing.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get web print result invoices report response
    /// </summary>
    [TypeScriptMessage]
    public class GetInvoicesReportWebPrintResultResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetInvoicesReportWebPrintResultResponse()
        {
            // Result starts non-null so readers need no null check.
            Result = new WebPrintResultDTO();
        }

        /// <summary>
        /// Gets and sets the result
        /// </summary>
        public WebPrintResultDTO Result { get; set; }
    }
}

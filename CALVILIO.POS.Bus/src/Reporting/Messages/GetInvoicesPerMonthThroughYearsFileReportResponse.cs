namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;

    /// <summary>
    /// Get response for invoices per month between years report
    /// </summary>
    [TypeScriptMessage]
    public class GetInvoicesPerMonthThroughYearsFileReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetInvoicesPerMonthThroughYearsFileReportResponse()
        {
            // The class name includes "File" and does not match this file's name. Look up the
            // response by its class name, not by the file name.
            Report = new InvoicesPerMonthThroughYearsReportDTO();
        }

        /// <summary>
        /// Gets and sets the report
        /// </summary>
        public InvoicesPerMonthThroughYearsReportDTO Report { get; set; }
    }

    /// <summary>
    /// The invoices per month report rendered as a file (the name above holds the data).
    /// </summary>
    [TypeScriptMessage]
    public class GetInvoicesPerMonthThroughYearsReportFileResponse : AbstractMessage
    {
        public byte[] Report { get; set; } = new byte[] { };
    }
}

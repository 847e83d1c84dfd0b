namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;

    /// <summary>
    /// Get response for invoices per month between years report
    /// </summary>
    [TypeScriptMessage]
    public class GetInvoicesPerMonthThroughYearsReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetInvoicesPerMonthThroughYearsReportResponse()
        {
            // This file is named after the file response below; look this response up by its
            // class name.
            Report = new InvoicesPerMonthThroughYearsReportDTO();
        }

        /// <summary>
        /// Gets and sets the report
        /// </summary>
        public InvoicesPerMonthThroughYearsReportDTO Report { get; set; }
    }

    /// <summary>
    /// The invoices per month report rendered as a file.
    /// </summary>
    [TypeScriptMessage]
    public class GetInvoicesPerMonthThroughYearsFileReportResponse : AbstractMessage
    {
        public byte[] Report { get; set; } = new byte[] { };
    }
}

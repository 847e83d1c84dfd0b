namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get response for cash transactions report
    /// </summary>
    [TypeScriptMessage]
    public class GetCashTransactionsReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetCashTransactionsReportResponse()
        {
            // Creating the report here keeps Report non-null on a fresh response, so the web
            // client can bind to it even when no data is filled in.
            Report = new CashTransactionsReportDTO();
        }

        /// <summary>
        /// Gets and sets the cash transactions report
        /// </summary>
        public CashTransactionsReportDTO Report { get; set; }
    }
}

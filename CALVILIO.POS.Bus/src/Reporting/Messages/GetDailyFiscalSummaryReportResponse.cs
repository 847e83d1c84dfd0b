namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get response for daily fiscal summary report
    /// </summary>
    [TypeScriptMessage]
    public class GetDailyFiscalSummaryReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetDailyFiscalSummaryReportResponse()
        {
            // Report is created up front so the response never carries a null report.
            Report = new DailyFiscalSummaryReportDTO();
        }

        /// <summary>
        /// Gets and sets an dailyFiscalSummary report report dto instance
        /// </summary>
        public DailyFiscalSummaryReportDTO Report { get; set; }
    }
}

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get response for cancellations by waiter or type report
    /// </summary>
    [TypeScriptMessage]
    public class GetCancellationsByUserAndTypeReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetCancellationsByUserAndTypeReportResponse()
        {
            // Starting with an empty report object means readers of Report never see null on a
            // default-constructed response. Any handler that leaves it untouched sends an empty
            // report rather than a missing one.
            Report = new CancellationsByUserAndTypeReportDTO();
        }

        /// <summary>
        /// Gets and sets the cancellations report
        /// </summary>
        public CancellationsByUserAndTypeReportDTO Report { get; set; }
    }
}

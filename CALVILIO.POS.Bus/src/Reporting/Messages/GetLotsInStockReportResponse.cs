namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get lots in stock report response
    /// </summary>
    [TypeScriptMessage]
    public class GetLotsInStockReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetLotsInStockReportResponse()
        {
            // This shares LotsReportDTO with the expiration-date response, so a DTO change affects
            // both reports.
            Report = new LotsReportDTO();
        }

        /// <summary>
        /// Gets and sets the lots report
        /// </summary>
        public LotsReportDTO Report { get; set; }
    }
}

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get lots report by expiration date response
    /// </summary>
    [TypeScriptMessage]
    public class GetLotsByExpirationDateReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetLotsByExpirationDateReportResponse()
        {
            // This shares LotsReportDTO with the lots-in-stock response, so a change to that DTO
            // affects both reports.
            Report = new LotsReportDTO();
        }

        /// <summary>
        /// Gets and sets the lots report
        /// </summary>
        public LotsReportDTO Report { get; set; }
    }
}

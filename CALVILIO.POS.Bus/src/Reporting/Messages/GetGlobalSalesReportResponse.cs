namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get response for global sales report
    /// </summary>
    [TypeScriptMessage]
    public class GetGlobalSalesReportResponse:AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetGlobalSalesReportResponse()
        {
            // Report starts as an empty DTO, so the client always receives an object.
            Report = new GlobalSalesReportDTO();
        }

        /// <summary>
        /// Gets and sets the global sales report
        /// </summary>
        public GlobalSalesReportDTO Report { get; set; }
    }
}

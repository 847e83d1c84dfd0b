namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get the product preparation time report response
    /// </summary>
    [TypeScriptMessage]
    public class GetProductPreparationTimeFileReportResponse:AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetProductPreparationTimeFileReportResponse()
        {
            // A non-null default report spares the client a null check.
            Report = new ProductPreparationTimeReportDTO();
        }

        /// <summary>
        /// Gets and sets the product preparation time report
        /// </summary>
        public ProductPreparationTimeReportDTO Report { get; set; }
    }
}

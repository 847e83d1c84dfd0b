namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get product sales by category report response
    /// </summary>
    [TypeScriptMessage]
    public class GetProductSalesByCategoryFileReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetProductSalesByCategoryFileReportResponse()
        {
            // This shares ProductSalesByCategoryReportDTO with the margins-by-category response,
            // so DTO changes affect both.
            Report = new ProductSalesByCategoryReportDTO();
        }

        /// <summary>
        /// Gets and sets the product sales by category report
        /// </summary>
        public ProductSalesByCategoryReportDTO Report { get; set; }

    }
}

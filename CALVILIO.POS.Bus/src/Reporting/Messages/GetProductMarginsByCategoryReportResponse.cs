namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get response for product sales by margin and by category report
    /// </summary>
    [TypeScriptMessage]
    public class GetProductMarginsByCategoryReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetProductMarginsByCategoryReportResponse()
        {
            // This shares ProductSalesByCategoryReportDTO with the category file report response,
            // so DTO changes affect both.
            Report = new ProductSalesByCategoryReportDTO();
        }

        /// <summary>
        /// Gets and sets the product sales by margin and by category report
        /// </summary>
        public ProductSalesByCategoryReportDTO Report { get; set; }
    }
}

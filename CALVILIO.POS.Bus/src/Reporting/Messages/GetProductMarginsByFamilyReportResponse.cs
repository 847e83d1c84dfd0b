namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get response for product sales by margin and by family report
    /// </summary>
    [TypeScriptMessage]
    public class GetProductMarginsByFamilyReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetProductMarginsByFamilyReportResponse()
        {
            // Report is created eagerly so it is never null on a default response.
            Report = new ProductSalesReportDTO();
        }

        /// <summary>
        /// Gets and sets the product sales by margin and by family report
        /// </summary>
        public ProductSalesReportDTO Report { get; set; }
    }
}

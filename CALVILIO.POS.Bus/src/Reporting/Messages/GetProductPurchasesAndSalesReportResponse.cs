namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get response for product purchases and sales report
    /// </summary>
    [TypeScriptMessage]
    public class GetProductPurchasesAndSalesReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetProductPurchasesAndSalesReportResponse()
        {
            // Report is created eagerly so the response never carries null.
            Report = new ProductPurchasesAndSalesReportDTO();
        }

        /// <summary>
        /// Gets and sets the product purchases and sales report
        /// </summary>
        public ProductPurchasesAndSalesReportDTO Report { get; set; }
    }
}

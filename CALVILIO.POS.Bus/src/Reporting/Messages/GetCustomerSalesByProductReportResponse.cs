namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get response for customer sales by product report
    /// </summary>
    [TypeScriptMessage]
    public class GetCustomerSalesByProductReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetCustomerSalesByProductReportResponse()
        {
            // The response type name says customer sales by product, but the DTO is named product
            // sales by customer. Keep this pairing when renaming either type.
            Report = new ProductSalesByCustomerReportDTO();
        }

        /// <summary>
        /// Gets and sets the customer sales by product report
        /// </summary>
        public ProductSalesByCustomerReportDTO Report { get; set; }
    }
}

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Common.Messages;

    /// <summary>
    /// Get response for price list sales report
    /// </summary>
    [TypeScriptMessage]
    public class GetPriceListSaleReportResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetPriceListSaleReportResponse()
        {
            // Report is created eagerly so the response always carries an object.
            Report = new PriceListSalesReportDTO();
        }

        /// <summary>
        /// Gets and sets the product sales by price list report
        /// </summary>
        public PriceListSalesReportDTO Report { get; set; }
    }
}

/*
 * One row of the product sales by offer report. It has the same fields as
 * ProductSalesByCustomerDTO, with the offer's id and name in place of the customer's CIF and
 * fiscal name.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class ProductSalesByOfferDTO
    {
        public ProductSalesByOfferDTO()
        {
            OfferId = 0;
            OfferName = string.Empty;
            ProductId = 0;
            ProductName = string.Empty;
            SaleFormatId = 0;
            SaleFormatName = string.Empty;
            ProductQuantity = 0;
            ProductNetAmount = 0;
            ProductGrossAmount = 0;
        }

        /// <summary>
        /// Zero is only the constructor's default; nothing in this type checks that an offer is
        /// set.
        /// </summary>
        public int OfferId { get; set; }
        public string OfferName { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int SaleFormatId { get; set; }
        public string SaleFormatName { get; set; }
        public decimal ProductQuantity { get; set; }
        public decimal ProductNetAmount { get; set; }
        public decimal ProductGrossAmount { get; set; }
    }
}

/*
 * One row of the product sales by customer report: a product's quantity and net and gross amounts
 * for one customer and sale format. The customer is identified by CIF and fiscal name text, not by
 * a numeric id.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class ProductSalesByCustomerDTO
    {
        public ProductSalesByCustomerDTO()
        {
            // Every string starts empty and every number at zero, so an unfilled row holds no null
            // text.
            CustomerCif = string.Empty;
            CustomerFiscalName = string.Empty;
            ProductId = 0;
            ProductName = string.Empty;
            SaleFormatId = 0;
            SaleFormatName = string.Empty;
            ProductQuantity = 0;
            ProductNetAmount = 0;
            ProductGrossAmount = 0;
        }

        public string CustomerCif { get; set; }
        public string CustomerFiscalName { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int SaleFormatId { get; set; }
        public string SaleFormatName { get; set; }
        public decimal ProductQuantity { get; set; }
        /// <summary>
        /// Unlike ProductSalesByCategoryDTO, this row has no cost amount.
        /// </summary>
        public decimal ProductNetAmount { get; set; }
        public decimal ProductGrossAmount { get; set; }
    }
}

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    /// <summary>
    /// One row of the product sales by category report: a product's sold quantity and amounts under
    /// one of its categories.
    /// </summary>
    public class ProductSalesByCategoryDTO
    {
        public ProductSalesByCategoryDTO()
        {
            CategoryId = 0;
            CategoryName = string.Empty;
            ProductId = 0;
            ProductName = string.Empty;
            ProductQuantity = 0;
            ProductCostAmount = 0;
            ProductNetAmount = 0;
            ProductGrossAmount = 0;
        }

        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public decimal ProductQuantity { get; set; }
        public decimal ProductCostAmount { get; set; }
        public decimal ProductNetAmount { get; set; }
        public decimal ProductGrossAmount { get; set; }
    }
}

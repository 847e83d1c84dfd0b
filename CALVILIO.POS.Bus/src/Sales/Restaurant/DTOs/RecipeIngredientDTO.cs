/*
 * Links a product id to a sale format id and name, all zero or empty until set.
 */
namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class RecipeIngredientDTO
    {
        public RecipeIngredientDTO()
        {
            ProductId = 0;
            SaleFormatId = 0;
            SaleFormatName = "";
        }

        public int ProductId { get; set; }
        public int SaleFormatId { get; set; }
        public string SaleFormatName { get; set; }
    }
}

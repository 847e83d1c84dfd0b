/*
 * Describes one recipe line: an ingredient, its quantity in the sale unit, a base unit name and a
 * shrink percentage. The quantities start at 0.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class RecipeItemDTO
    {
        #region Constructors
        public RecipeItemDTO()
        {
            Ingredient = new IngredientDTO();
            QuantityInSaleUnit = 0;
            BaseUnit = "";
            ShrinkPercentage = 0;
        }
        #endregion

        #region Properties
        public IngredientDTO Ingredient { get; set; }
        public decimal QuantityInSaleUnit { get; set; }
        public string BaseUnit { get; set; }
        public decimal ShrinkPercentage { get; set; }
        #endregion
    }
}

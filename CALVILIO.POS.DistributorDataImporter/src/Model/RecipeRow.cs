/*
 * Reads one recipe line linking a product to an ingredient, with a quantity, an optional shrink
 * percentage and optional production and recipe units. All values are re-read from the DataRow on
 * each access.
 */
using System.Data;
using System.Text;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class RecipeRow : Row
    {
        public RecipeRow(DataRow row)
            : base(row)
        {
        }

        public string Product => row.GetString("Producto");

        public string Ingredient => row.GetString("Ingrediente");

        public decimal? Quantity => row.GetNullableDecimal("Cantidad", 3);

        public decimal? ShrinkPercentage => row.GetNullableDecimal("Merma %", 2);
        /// <summary>
        /// Follows the parsed value, so it is true only when GetNullableDecimal returns a number
        /// for Merma %, not merely when the cell has text.
        /// </summary>
        public bool HasShrinkPercentage => ShrinkPercentage.HasValue;

        public string ProductionUnit => row.GetString("Unidad Fabricada");

        public string RecipeUnit => row.GetString("Unidad Receta");

        public bool HasProductionUnit => !string.IsNullOrEmpty(ProductionUnit);

        public bool HasRecipeUnit => !string.IsNullOrEmpty(RecipeUnit);
    }
}

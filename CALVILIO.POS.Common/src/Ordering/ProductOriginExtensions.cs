/*
 * Tells whether a product origin is one of the two recipe kinds.
 */
namespace CALVILIO.POS.Common.Ordering
{
    public static class ProductOriginExtensions
    {
        public static bool IsRecipe(this ProductOrigin origin)
        {
            return origin == ProductOrigin.RecipeAuto || origin == ProductOrigin.RecipeManual;
        }
    }
}

/*
 * Exposes a product's cost prices per warehouse: get them with removed ingredients and an optional
 * cached-price flag, set them, or clear them all. CostPriceMode is write-only.
 */
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Warehouse
{
    public interface IWithCostPrices
    {
        int Id { get; }

        ProductOrigin Origin { get; }

        CostPriceMode CostPriceMode { set; }

        void ClearAll();

        decimal GetCostPrice(int warehouseId, RemovedIngredient[] removedIngredients, bool useCachedPriceForProductsWithRecipe = false);

        void SetCostPrice(int warehouseId, decimal newCostPrice);
    }
}

/*
 * Returns precomputed cost prices: per warehouse by sale format with the given removed
 * ingredients, or by product, plus an average and a weighted average by product with no warehouse.
 */
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Services
{
    public interface ICostPriceProvider
    {
        decimal GetPrecomputedCostPriceBySaleFormatId(int warehouseId, int saleFormatId, RemovedIngredient[] removedIngredients);

        decimal GetPrecomputedCostPriceByProductId(int warehouseId, int productId);

        decimal GetPrecomputedAvgCostPriceByProductId(int productId);

        decimal GetPrecomputedWeightedAvgCostPrice(int productId);
    }
}

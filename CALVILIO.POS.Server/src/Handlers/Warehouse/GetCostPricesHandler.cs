/*
 * Computes a product's cost prices in two ways, depending on its origin. For RecipeAuto products,
 * each warehouse's cost is built from the recipe: each ingredient's precomputed cost in that
 * warehouse, scaled by its quantity plus shrink, is summed. The weighted average likewise sums
 * each ingredient's precomputed weighted average. For all other products, the cost prices already
 * on the DTO are returned, together with a plain mean and, when stock control is on, a
 * stock-weighted mean. Each computed figure is rounded to five decimals.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetCostPricesHandler : AutoCommitMessageHandler<GetCostPricesRequest>
    {
        private readonly ICostPriceProvider costPriceProvider;

        public GetCostPricesHandler(ICostPriceProvider costPriceProvider)
        {
            this.costPriceProvider = costPriceProvider;
        }

        protected override AbstractMessage Process(GetCostPricesRequest request)
        {
            if (request.Product.Origin == ProductOrigin.RecipeAuto)
            {
                // One entry is made per regular storage option, and that option's warehouse is the
                // one used for every ingredient lookup.
                var recipeCalculatedCostPrices = request.Product
                    .RegularStorageOptions
                    .Select(x => new CostPriceByWarehouseDTO
                    {
                        CostPrice = Math.Round(
                            request.Product.Recipe.RecipeItems.Sum(item => GetCostPrice(x.Warehouse.Id, item)),
                            5
                        ),
                        WarehouseId = x.Warehouse.Id,
                        WarehouseName = x.Warehouse.Name
                    }).ToArray();

                // The average divides the summed warehouse costs by their count. When there are no
                // storage options it falls back to zero, so an empty array never reaches the
                // division.
                return new GetCostPricesResponse
                {
                    CostPrices = recipeCalculatedCostPrices,
                    AvgCostPrice = (recipeCalculatedCostPrices.Length > 0)
                        ? Math.Div(recipeCalculatedCostPrices.Sum(x => x.CostPrice), recipeCalculatedCostPrices.Length, 5)
                        : 0.0m,
                    WeightedAvgCostPrice = Math.Round(
                        request.Product.Recipe.RecipeItems.Sum(item => GetWeightedAvgCostPrice(item)),
                        5)
                };
            }

            var precisionInDecimalDigits = 5;
            var avgCostPrice = Math.Round(GetAvgCostPrice(request.Product), precisionInDecimalDigits);
            // When stock control is not Yes, the weighted average takes the plain average's value.
            var weightedAvgCostPrice = request.Product.StockControlMode == StockControlMode.Yes
                ? Math.Round(GetWeightedAvgCostPrice(request.Product), precisionInDecimalDigits)
                : avgCostPrice;

            return new GetCostPricesResponse
            {
                CostPrices = request.Product.CostPrices,
                AvgCostPrice = Math.Round(GetAvgCostPrice(request.Product), precisionInDecimalDigits),
                WeightedAvgCostPrice = weightedAvgCostPrice
            };
        }

        /// <summary>
        /// LINQ Average throws InvalidOperationException when CostPrices is empty. With cost prices
        /// 2 and 4 it gives 3.
        /// </summary>
        private decimal GetAvgCostPrice(ProductForEditionDTO product)
        {
            return product.CostPrices.Select(x => x.CostPrice).Average();
        }

        private decimal GetWeightedAvgCostPrice(ProductForEditionDTO product)
        {
            // ToDictionary throws if CostPrices repeats a warehouse id. The lookup below throws if
            // a storage option's warehouse has no entry.
            var prices = product.CostPrices.ToDictionary(x => x.WarehouseId, x => x.CostPrice);
            var total = product.RegularStorageOptions.Sum(x => x.CurrentStock);
            // Each warehouse's stock is weighted by its cost. For example, stocks 10 and 30 at
            // costs 2 and 4 give (20 + 120) / 40 = 3.5.
            var subTotal = product.RegularStorageOptions.Sum(x => x.CurrentStock * prices[x.Warehouse.Id]);
            // A zero or negative total, or subtotal, yields 0 instead of dividing by zero or
            // giving a negative average.
            return total > 0 && subTotal > 0 ? subTotal / total : 0m;
        }

        private decimal GetCostPrice(int warehouseId, RecipeItemDTO item)
        {
            var costPriceAsBaseUnit = costPriceProvider.GetPrecomputedCostPriceByProductId(warehouseId, item.Ingredient.Id);

            // Shrink enlarges the quantity used. For example, 2 units with 10% shrink count as 2 +
            // 0.2 = 2.2, which at a base cost of 5 gives 11.
            return (item.QuantityInSaleUnit + item.QuantityInSaleUnit * item.ShrinkPercentage / 100) * costPriceAsBaseUnit;
        }

        private decimal GetWeightedAvgCostPrice(RecipeItemDTO item)
        {
            // No warehouse id is passed here, so each ingredient contributes one figure whatever
            // the warehouse. Shrink scales the quantity the same way as in GetCostPrice.
            var costPrice = costPriceProvider.GetPrecomputedWeightedAvgCostPrice(item.Ingredient.Id);
            return (item.QuantityInSaleUnit + item.QuantityInSaleUnit * item.ShrinkPercentage / 100) * costPrice;
        }
    }
}

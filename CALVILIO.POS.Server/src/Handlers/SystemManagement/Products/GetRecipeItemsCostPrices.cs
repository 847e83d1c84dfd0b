/*
 * Returns the cost prices of a set of recipe ingredients: each ingredient found by id is projected
 * into a RecipeItemCostPricesDTO holding its average, weighted average and list of cost prices.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class GetRecipeItemsCostPrices : AbstractMessageHandler<GetRecipeItemCostPricesRequest>
    {
        private readonly IProductLoader productLoader;

        public GetRecipeItemsCostPrices(IProductLoader productLoader)
        {
            this.productLoader = productLoader;
        }

        /// <summary>
        /// The response holds one entry per ingredient the loader returns, keyed by IngredientId,
        /// so count and order follow the loader rather than message.IngredientIds.
        /// </summary>
        public override AbstractMessage Handle(GetRecipeItemCostPricesRequest message)
        {
            var ingredients = productLoader.FindIngredientsById(message.IngredientIds).ToArray();
            return new GetRecipeItemCostPricesResponse
            {
                Items = ingredients
                    .Select(i => new RecipeItemCostPricesDTO
                    {
                        AvgCostPrice = i.AvgCostPrice,
                        CostPrices = i.CostPrices,
                        IngredientId = i.Id,
                        WeightedAvgCostPrice = i.WeightedAvgCostPrice
                    })
                    .ToArray()
            };
        }
    }
}

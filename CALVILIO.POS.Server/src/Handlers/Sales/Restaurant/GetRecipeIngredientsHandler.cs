/*
 * Given one sale format, reads the recipe of its product and collects the product id of every
 * recipe item. It then asks the repository for the base sale formats of those products. Each
 * returned format becomes one ingredient entry holding its product id, format id and name.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class GetRecipeIngredientsHandler : AutoCommitMessageHandler<GetRecipeIngredientsRequest>
    {
        private readonly ISaleFormatRepository saleFormatRepository;

        public GetRecipeIngredientsHandler(ISaleFormatRepository saleFormatRepository)
        {
            this.saleFormatRepository = saleFormatRepository;
        }

        protected override AbstractMessage Process(GetRecipeIngredientsRequest request)
        {
            // The requested format is only the starting point; its product's recipe drives the
            // rest.
            var root = saleFormatRepository.FindById(request.SaleFormatId);
            // The ingredients come from the formats this lookup returns, not from the recipe
            // items, so the count and order of the entries follow the lookup result.
            var ingredients = saleFormatRepository.FindBaseByProduct(root.Product.Recipe.Select(i => i.Product.Id).ToArray());

            return new GetRecipeIngredientsResponse
            {
                Ingredients = ingredients.Select(i => new RecipeIngredientDTO
                {
                    ProductId = i.Product.Id,
                    SaleFormatId = i.Id,
                    SaleFormatName = i.Name
                }).ToArray()
            };
        }
    }
}

/*
 * Gathers everything that uses a product: the parent products whose recipes contain it, plus the
 * addins and menus related to it, returned together in one response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class GetRelatedProductsHandler : AutoCommitMessageHandler<GetRelatedProductsRequest>
    {
        private readonly IProductLoader loader;
        private readonly IProductRepository repository;

        public GetRelatedProductsHandler(IProductLoader loader, IProductRepository repository)
        {
            this.loader = loader;
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetRelatedProductsRequest request)
        {
            var recipeItems = repository.FindParentsByIngredient(request.ProductId).Select(p =>
                {
                    // Single requires each parent recipe to hold this ingredient exactly once;
                    // zero or several matching lines would throw.
                    var recipeItem = p.Recipe.Single(i => i.Product.Id == request.ProductId);
                    // ShrinkRate is multiplied by 100, so a stored rate of 0.05 is sent as 5.
                    return new RelatedRecipeItemDTO(p.Id, p.Name, recipeItem.QuantityInSaleUnits, recipeItem.ShrinkRate * 100);
                }).ToArray();

            // Each query is materialized with ToArray, so the response carries fixed arrays.
            var addins = loader.FindRelatedAddins(request.ProductId).ToArray();

            var menus = loader.FindRelatedMenus(request.ProductId).ToArray();

            return new GetRelatedProductsResponse
            {
                Addins = addins,
                Menus = menus,
                RecipeItems = recipeItems
            };
        }
    }
}

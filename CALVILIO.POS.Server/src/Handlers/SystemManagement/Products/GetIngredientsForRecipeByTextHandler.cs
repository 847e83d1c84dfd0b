/*
 * Finds recipe ingredients matching a text filter through IProductLoader and returns them in a
 * GetIngredientsForRecipeByTextResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class GetIngredientsForRecipeByTextHandler : AutoCommitMessageHandler<GetIngredientsForRecipeByTextRequest>
    {
        private readonly IProductLoader productLoader;

        public GetIngredientsForRecipeByTextHandler(IProductLoader productLoader)
        {
            this.productLoader = productLoader;
        }

        protected override AbstractMessage Process(GetIngredientsForRecipeByTextRequest request)
        {
            // request.Filter is passed as is; the loader alone decides what counts as an
            // ingredient and how the filter is matched.
            return new GetIngredientsForRecipeByTextResponse { Ingredients = productLoader.FindIngredientsByText(request.Filter) };
        }
    }
}

/*
 * Returns every product that has a recipe, straight from the recipes provider; the request's
 * fields are not read.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.KDS;

public class GetProductsWithRecipeHandler : AutoCommitMessageHandler<GetProductsWithRecipeRequest>
{
    private readonly IProductRecipesProvider provider;

    public GetProductsWithRecipeHandler(IProductRecipesProvider provider)
    {
        this.provider = provider;
    }

    protected override AbstractMessage Process(GetProductsWithRecipeRequest request)
    {
        // The provider call takes no arguments, so the same request always yields the provider's
        // full list.
        var products = provider.GetProductsWithRecipe();
        return new GetProductsWithRecipeResponse()
        {
            Products = products
        };
    }
}

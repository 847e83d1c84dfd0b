/*
 * Filters the requested sale format ids down to those that have a recipe, using the recipes
 * provider.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.KDS;

public class GetSaleFormatsWithRecipeHandler : AutoCommitMessageHandler<GetSaleFormatsWithRecipeRequest>
{
    private readonly IProductRecipesProvider provider;

    public GetSaleFormatsWithRecipeHandler(IProductRecipesProvider provider)
    {
        this.provider = provider;
    }

    protected override AbstractMessage Process(GetSaleFormatsWithRecipeRequest request)
    {
        // The provider receives the request's ids and returns the subset it reports as having a
        // recipe.
        var saleformatIds = provider.GetSaleFormatsIdsWithRecipe(request.SaleFormatIds);
        return new GetSaleFormatsWithRecipeResponse()
        {
            SaleFormatIds = saleformatIds
        };
    }
}

/*
 * Returns the recipes for the sale formats whose ids the request carries, straight from the
 * recipes provider.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.KDS;

public class GetProductRecipesHandler : AutoCommitMessageHandler<GetProductRecipesRequest>
{
    private readonly IProductRecipesProvider provider;

    public GetProductRecipesHandler(IProductRecipesProvider provider)
    {
        this.provider = provider;
    }

    protected override AbstractMessage Process(GetProductRecipesRequest request)
    {
        // SaleFormatIds is passed through unchanged; the provider's result is returned without
        // further processing.
        var recipes = provider.GetProductRecipes(request.SaleFormatIds);
        return new GetProductRecipesResponse()
        {
            Recipes = recipes
        };
    }
}

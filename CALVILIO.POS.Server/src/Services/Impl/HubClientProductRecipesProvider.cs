/*
 * Answers recipe queries by forwarding them to a remote hub. Each method creates a request message
 * through messageFactory, fills in the sale format ids where it takes them, sends it with
 * proxy.Process and reads the array from the matching response type. Nothing is cached, so every
 * call is one round trip.
 */
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Bus.KDS.Messages;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class HubClientProductRecipesProvider : IProductRecipesProvider
    {
        private readonly IMessageFactory messageFactory;
        private readonly IRemoteHubProxy proxy;

        public HubClientProductRecipesProvider(IMessageFactory messageFactory, IRemoteHubProxy proxy)
        {
            this.messageFactory = messageFactory;
            this.proxy = proxy;
        }

        public RecipeDetailsDTO[] GetProductRecipes(int[] saleFormatIds)
        {
            var request = messageFactory.Create<GetProductRecipesRequest>();
            request.SaleFormatIds = saleFormatIds;

            return proxy.Process(request).As<GetProductRecipesResponse>().Recipes;
        }

        public int[] GetSaleFormatsIdsWithRecipe(int[] saleFormatIds)
        {
            var request = messageFactory.Create<GetSaleFormatsWithRecipeRequest>();
            request.SaleFormatIds = saleFormatIds;

            return proxy.Process(request).As<GetSaleFormatsWithRecipeResponse>().SaleFormatIds;
        }

        /// <summary>
        /// Takes no filter: the request is sent without any sale format ids.
        /// </summary>
        public ProductWithRecipeDTO[] GetProductsWithRecipe()
        {
            var request = messageFactory.Create<GetProductsWithRecipeRequest>();
            return proxy.Process(request).As<GetProductsWithRecipeResponse>().Products;
        }
    }
}

/*
 * Returns the recipe ingredient for one product id, loaded as a one-element id array.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetIngredientForRecipeByIdHandler : AutoCommitMessageHandler<GetIngredientForRecipeByIdRequest>
    {
        private readonly IProductLoader productLoader;

        public GetIngredientForRecipeByIdHandler(IProductLoader productLoader)
        {
            this.productLoader = productLoader;
        }
        
        protected override AbstractMessage Process(GetIngredientForRecipeByIdRequest request)
        {
            // Single() throws when no ingredient or more than one comes back, so an unknown id
            // fails the request instead of returning null as the barcode lookup does.
            return new GetIngredientForRecipeByIdResponse
            {
                Ingredient = productLoader.FindIngredientsById(request.ProductId.AsArray()).Single()                
            };
        }
    }
}

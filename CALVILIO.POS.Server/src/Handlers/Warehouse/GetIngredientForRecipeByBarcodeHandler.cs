/*
 * Resolves a barcode to a recipe ingredient. It first finds the product by barcode, then loads the
 * ingredient view by that product's id.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetIngredientForRecipeByBarcodeHandler : AutoCommitMessageHandler<GetIngredientForRecipeByBarcodeRequest>
    {
        private readonly IProductLoader productLoader;

        public GetIngredientForRecipeByBarcodeHandler(IProductLoader productLoader)
        {
            this.productLoader = productLoader;
        }
        
        protected override AbstractMessage Process(GetIngredientForRecipeByBarcodeRequest request)
        {
            var ingredient = productLoader.FindByBarcode(request.Barcode);
            
            if (ingredient != null)
            {
                // Single() throws if the id lookup returns no items or several, so a barcode hit
                // whose ingredient lookup is empty raises an exception here rather than yielding
                // null.
                return new GetIngredientForRecipeByBarcodeResponse
                {
                    Ingredient = productLoader.FindIngredientsById(ingredient.Id.AsArray()).Single()                    
                };
            }
            
            // An unknown barcode is not an error: the caller gets a response whose Ingredient is
            // null.
            return new GetIngredientForRecipeByBarcodeResponse
            {
                Ingredient = null                     
            };
        }
    }
}

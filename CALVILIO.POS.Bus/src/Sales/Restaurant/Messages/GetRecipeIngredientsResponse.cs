/*
 * Reply listing recipe ingredients for a sale format. Ingredients starts as a shared empty array,
 * so an empty result is never null.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetRecipeIngredientsResponse : AbstractMessage
    {
        public GetRecipeIngredientsResponse()
        {
            Ingredients  = Array.Empty<RecipeIngredientDTO>();
        }

        public RecipeIngredientDTO[] Ingredients { get; set; }
    }
}

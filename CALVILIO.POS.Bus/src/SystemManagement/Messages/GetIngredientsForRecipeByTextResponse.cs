/*
 * Response message returning IngredientSearchResultDTO items in Ingredients, which the constructor
 * sets to an empty array so a response with no matches still holds a list.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetIngredientsForRecipeByTextResponse : AbstractMessage
{
    public GetIngredientsForRecipeByTextResponse()
    {
        Ingredients = [];
    }

    public IngredientSearchResultDTO[] Ingredients { get; set; }
}

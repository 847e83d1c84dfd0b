/*
 * Bus response holding one ingredient-for-recipe DTO, built as a default instance so Ingredient is
 * non-null on a new reply.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetIngredientForRecipeByIdResponse : AbstractMessage
{
    public GetIngredientForRecipeByIdResponse()
    {
        this.Ingredient = new IngredientForRecipeDTO();
    }

    public IngredientForRecipeDTO Ingredient { get; set; }
}

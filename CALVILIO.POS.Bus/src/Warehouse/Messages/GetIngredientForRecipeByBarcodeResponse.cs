/*
 * Bus response holding one ingredient-for-recipe DTO from the SystemManagement namespace, the same
 * payload type as the lookup by id, built as a default instance.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetIngredientForRecipeByBarcodeResponse : AbstractMessage
{
    public GetIngredientForRecipeByBarcodeResponse()
    {
        this.Ingredient = new IngredientForRecipeDTO();
    }

    public IngredientForRecipeDTO Ingredient { get; set; }
}

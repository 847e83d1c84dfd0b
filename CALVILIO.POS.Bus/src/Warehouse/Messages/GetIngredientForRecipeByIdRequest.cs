/*
 * Bus request, marked IsBlocking true, naming one product id that the constructor defaults to 0.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage(IsBlocking = true)]
public class GetIngredientForRecipeByIdRequest : AbstractMessage
{
    public GetIngredientForRecipeByIdRequest()
    {
        this.ProductId = 0;
    }

    public int ProductId { get; set; }
}

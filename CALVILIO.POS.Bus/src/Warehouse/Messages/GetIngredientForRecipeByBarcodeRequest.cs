/*
 * Bus request, marked IsBlocking true, carrying a barcode string that defaults to the empty
 * string.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage(IsBlocking = true)]
public class GetIngredientForRecipeByBarcodeRequest : AbstractMessage
{
    public GetIngredientForRecipeByBarcodeRequest()
    {
        this.Barcode = "";
    }

    public string Barcode { get; set; }
}

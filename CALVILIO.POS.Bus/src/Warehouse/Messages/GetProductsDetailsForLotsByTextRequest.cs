/*
 * Bus request, marked IsBlocking true, carrying a Filter string that defaults to the empty string.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage(IsBlocking = true)]
public class GetProductsDetailsForLotsByTextRequest : AbstractMessage
{
    public GetProductsDetailsForLotsByTextRequest()
    {
        this.Filter = "";
    }

    public string Filter { get; set; }
}

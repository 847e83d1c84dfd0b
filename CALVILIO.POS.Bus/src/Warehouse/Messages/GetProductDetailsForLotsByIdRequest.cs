/*
 * Bus request, marked IsBlocking true, naming a product by Id, which the constructor defaults to
 * 0.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage(IsBlocking = true)]
public class GetProductDetailsForLotsByIdRequest : AbstractMessage
{
    public GetProductDetailsForLotsByIdRequest()
    {
        this.Id = 0;
    }

    public int Id { get; set; }
}

/*
 * Bus request listing product ids in an int array that the constructor starts empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetProductsInListStockRequest : AbstractMessage
{
    public GetProductsInListStockRequest()
    {
        this.ProductIds = [];
    }

    public int[] ProductIds { get; set; }
}

/*
 * Bus request listing warehouse ids in an int array, which the constructor starts empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetEmailAccountsByWarehousesRequest : AbstractMessage
{
    public GetEmailAccountsByWarehousesRequest()
    {
        this.WarehouseIds = [];
    }

    public int[] WarehouseIds { get; set; }
}

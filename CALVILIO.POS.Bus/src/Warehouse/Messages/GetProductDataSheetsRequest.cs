/*
 * Bus request listing product ids, starting empty, that implements IHubClientToHubMessage and
 * carries no TypeScript attribute.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

public class GetProductDataSheetsRequest : AbstractMessage, IHubClientToHubMessage
{
    public GetProductDataSheetsRequest()
    {
        this.ProductIds = [];
    }

    public int[] ProductIds { get; set; }
}

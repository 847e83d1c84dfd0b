/*
 * Bus request listing product ids in an array that starts empty; it implements
 * IHubClientToHubMessage and carries no TypeScript attribute.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;


public class GetProductsDataSheetTextRequest : AbstractMessage, IHubClientToHubMessage
{
    public GetProductsDataSheetTextRequest()
    {
        this.ProductIds = [];
    }

    public int[] ProductIds { get; set; }
}

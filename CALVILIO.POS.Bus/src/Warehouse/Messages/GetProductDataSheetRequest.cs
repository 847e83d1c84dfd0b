/*
 * Bus request for one product id, defaulted to 0, that implements IHubClientToHubMessage and
 * carries no TypeScript attribute.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

public class GetProductDataSheetRequest : AbstractMessage, IHubClientToHubMessage
{
    public GetProductDataSheetRequest()
    {
        this.ProductId = 0;
    }

    public int ProductId { get; set; }
}

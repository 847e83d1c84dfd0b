/*
 * Bus response with a nullable supplier id, null by default, so a reply can carry no supplier at
 * all.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetDefaultSupplierIdForPurchaseResponse : AbstractMessage
{
    public GetDefaultSupplierIdForPurchaseResponse()
    {
        this.SupplierId = null;
    }

    public int? SupplierId { get; set; }
}

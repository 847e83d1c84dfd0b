/*
 * Bus request carrying a single supplier id, which the constructor sets to 0 until a caller
 * assigns one.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class FindProductsForPurchaseBySupplierIdRequest : AbstractMessage
{
    public FindProductsForPurchaseBySupplierIdRequest()
    {
        this.SupplierId = 0;
    }

    public int SupplierId { get; set; }
}

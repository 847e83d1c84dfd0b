/*
 * Bus response holding product-for-purchase DTOs, the same payload type as the category lookup
 * reply, with Products started as an empty array.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class FindProductsForPurchaseBySupplierIdResponse : AbstractMessage
{
    public FindProductsForPurchaseBySupplierIdResponse()
    {
        this.Products = [];
    }

    public ProductForPurchaseDTO[] Products { get; set; }
}

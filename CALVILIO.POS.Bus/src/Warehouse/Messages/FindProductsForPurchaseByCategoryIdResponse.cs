/*
 * Bus response holding product-for-purchase DTOs; the constructor starts Products as an empty
 * array, so a new reply never begins null.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class FindProductsForPurchaseByCategoryIdResponse : AbstractMessage
{
    public FindProductsForPurchaseByCategoryIdResponse()
    {
        this.Products = [];
    }

    public ProductForPurchaseDTO[] Products { get; set; }
}

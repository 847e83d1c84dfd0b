/*
 * Bus response, marked IsBlocking true, listing product-purchase detail DTOs, the same payload
 * type as the delivery-note variant, in an array started empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage(IsBlocking = true)]
public class GetProductPurchasesByInvoicesResponse : AbstractMessage
{
    public GetProductPurchasesByInvoicesResponse()
    {
        this.ProductPurchases = [];
    }

    public ProductPurchaseDetailsDTO[] ProductPurchases { get; set; }
}

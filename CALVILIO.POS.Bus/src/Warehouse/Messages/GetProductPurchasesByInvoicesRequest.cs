/*
 * Bus request, marked IsBlocking true, listing invoice ids in an int array that starts empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage(IsBlocking = true)]
public class GetProductPurchasesByInvoicesRequest : AbstractMessage
{
    public GetProductPurchasesByInvoicesRequest()
    {
        this.InvoiceIds = [];
    }

    public int[] InvoiceIds { get; set; }
}

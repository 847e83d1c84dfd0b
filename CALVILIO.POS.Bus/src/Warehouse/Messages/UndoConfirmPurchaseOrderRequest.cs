/*
 * Request naming by id the purchase order whose confirmation is to be undone. The id starts at
 * zero until the caller sets it.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class UndoConfirmPurchaseOrderRequest : AbstractMessage
    {
        public UndoConfirmPurchaseOrderRequest()
        {
            PurchaseOrderId = 0;
        }

        public int PurchaseOrderId { get; set; }
    }
}

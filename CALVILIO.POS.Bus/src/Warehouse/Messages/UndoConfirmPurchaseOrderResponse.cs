/*
 * Response to that undo request, returning a PurchaseOrderForEditionDTO in Data, which starts as a
 * fresh instance rather than null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class UndoConfirmPurchaseOrderResponse : AbstractMessage
    {
        public UndoConfirmPurchaseOrderResponse()
        {
            Data = new PurchaseOrderForEditionDTO();
        }

        public PurchaseOrderForEditionDTO Data { get; set; }
    }
}

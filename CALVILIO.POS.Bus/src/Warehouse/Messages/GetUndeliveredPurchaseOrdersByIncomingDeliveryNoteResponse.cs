/*
 * Returns an array of PurchaseOrderForDeliveryDTO in Orders, which is a different DTO from the
 * PurchaseOrderForEditionDTO used by the other order messages. The array starts empty, so no
 * results means zero elements.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetUndeliveredPurchaseOrdersByIncomingDeliveryNoteResponse : AbstractMessage
    {
        #region Properties

        public PurchaseOrderForDeliveryDTO [] Orders { get; set; }

        #endregion

        #region Constructors

        public GetUndeliveredPurchaseOrdersByIncomingDeliveryNoteResponse()
        {
            Orders = new PurchaseOrderForDeliveryDTO[0];
        }

        #endregion
    }
}

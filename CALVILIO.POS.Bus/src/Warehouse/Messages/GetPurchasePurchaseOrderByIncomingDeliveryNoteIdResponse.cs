/*
 * Returns one PurchaseOrderForEditionDTO in Order. The constructor creates an empty DTO, so a
 * fresh reply holds an Order object even when nothing was filled in.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetPurchasePurchaseOrderByIncomingDeliveryNoteIdResponse : AbstractMessage
    {
        #region Properties

        public PurchaseOrderForEditionDTO Order { get; set; }

        #endregion

        #region Constructors

        public GetPurchasePurchaseOrderByIncomingDeliveryNoteIdResponse()
        {
            Order = new PurchaseOrderForEditionDTO();
        }

        #endregion
    }
}

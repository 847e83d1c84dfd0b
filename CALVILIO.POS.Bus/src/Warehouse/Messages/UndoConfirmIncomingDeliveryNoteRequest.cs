/*
 * Identifies an incoming delivery note by its integer id only, starting at 0, like
 * GetPurchasePurchaseOrderByIncomingDeliveryNoteIdRequest, but with IsBlocking set to true.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class UndoConfirmIncomingDeliveryNoteRequest : AbstractMessage
    {
        #region Properties

        public int IncomingDeliveryNoteId { get; set; }

        #endregion

        #region Constructors

        public UndoConfirmIncomingDeliveryNoteRequest()
        {
            IncomingDeliveryNoteId = 0;
        }

        #endregion
    }
}

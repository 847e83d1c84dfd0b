/*
 * Returns the note as an IncomingDeliveryNoteForEditionDTO in Data, the same type
 * GetUndeliveredPurchaseOrdersByIncomingDeliveryNoteRequest sends. The constructor sets a new
 * empty DTO.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class UndoConfirmIncomingDeliveryNoteResponse : AbstractMessage
    {
        #region Properties

        public IncomingDeliveryNoteForEditionDTO Data { get; set; }


        #endregion

        #region Constructors

        public UndoConfirmIncomingDeliveryNoteResponse()
        {
            Data = new IncomingDeliveryNoteForEditionDTO();
        }

        #endregion
    }
}

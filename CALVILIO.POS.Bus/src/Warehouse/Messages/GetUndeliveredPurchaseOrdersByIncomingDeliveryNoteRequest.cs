/*
 * Passes a whole IncomingDeliveryNoteForEditionDTO in Note rather than only its id. The
 * constructor sets Note to a new empty DTO, so the property is not null on creation.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetUndeliveredPurchaseOrdersByIncomingDeliveryNoteRequest 
        : AbstractMessage
    {
        #region Properties

        public IncomingDeliveryNoteForEditionDTO Note { get; set; }

        #endregion

        #region Constructors

        public GetUndeliveredPurchaseOrdersByIncomingDeliveryNoteRequest()
        {
            Note = new IncomingDeliveryNoteForEditionDTO();
        }

        #endregion
    }
}

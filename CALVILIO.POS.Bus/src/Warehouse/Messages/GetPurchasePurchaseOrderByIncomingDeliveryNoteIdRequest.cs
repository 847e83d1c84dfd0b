/*
 * Identifies an incoming delivery note by its integer id alone. The id starts at 0, so a request
 * sent without setting it carries 0 as the id.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetPurchasePurchaseOrderByIncomingDeliveryNoteIdRequest : AbstractMessage
    {
        #region Properties

        public int IncomingDeliveryNoteId { get; set; }

        #endregion

        #region Constructors

        public GetPurchasePurchaseOrderByIncomingDeliveryNoteIdRequest()
        {
            IncomingDeliveryNoteId = 0;
        }

        #endregion
    }
}

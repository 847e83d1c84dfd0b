/*
 * Returns lines as IncomingDeliveryNoteLineForEditionDTO items in Lines, and the array starts
 * empty. Unlike the request, this message's attribute does not set IsBlocking.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class ImportIncomingDeliveryNoteResponse : AbstractMessage
    {
        #region Properties

        public IncomingDeliveryNoteLineForEditionDTO[] Lines { get; set; }

        #endregion

        #region Constructors

        public ImportIncomingDeliveryNoteResponse()
        {
            Lines = new IncomingDeliveryNoteLineForEditionDTO[0];
        }

        #endregion
    }
}

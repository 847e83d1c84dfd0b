/*
 * Response with no fields beyond those AbstractMessage defines.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class ChangeDeliveryNoteCustomerResponse : AbstractMessage
    {
        public ChangeDeliveryNoteCustomerResponse()
        {
        }
    }
}

/*
 * Response with no members of its own; its empty constructor leaves only what AbstractMessage
 * defines.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class CreateDeliveryNotesRefundFromAdminResponse : AbstractMessage
    {
        public CreateDeliveryNotesRefundFromAdminResponse()
        {
        }
    }
}

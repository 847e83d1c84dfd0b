/*
 * Response with no members of its own; its constructor does nothing.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class DeleteTicketFromRefundResponse : AbstractMessage
    {
        public DeleteTicketFromRefundResponse()
        {
        }
    }
}

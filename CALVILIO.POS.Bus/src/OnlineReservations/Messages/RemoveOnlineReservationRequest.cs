/*
 * Request to remove the online reservation linked to a ticket; TicketId starts at zero until set.
 */
namespace CALVILIO.POS.Bus.OnlineReservations.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class RemoveOnlineReservationRequest : AbstractMessage
    {
        public RemoveOnlineReservationRequest()
        {
            TicketId = 0;
        }
        
        public int TicketId { get; set; }
    }
}

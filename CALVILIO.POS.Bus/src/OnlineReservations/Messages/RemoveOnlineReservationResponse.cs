/*
 * Empty reply to RemoveOnlineReservationRequest; it adds no fields to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.OnlineReservations.Messages
{
    [TypeScriptMessage]
    public class RemoveOnlineReservationResponse : AbstractMessage
    {
        public RemoveOnlineReservationResponse()
        {
        }
    }
}

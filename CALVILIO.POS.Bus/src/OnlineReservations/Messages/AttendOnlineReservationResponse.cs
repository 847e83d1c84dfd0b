/*
 * Empty reply to AttendOnlineReservationRequest; it adds no fields to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.OnlineReservations.Messages
{
    [TypeScriptMessage]
    public class AttendOnlineReservationResponse : AbstractMessage
    {
        public AttendOnlineReservationResponse()
        {
        }
    }
}

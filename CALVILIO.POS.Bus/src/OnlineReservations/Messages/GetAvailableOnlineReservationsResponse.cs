/*
 * Reply to GetAvailableOnlineReservationsRequest; Reservations starts as an empty array, so a
 * reply with no matches holds zero items rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.OnlineReservations.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.OnlineReservations.Messages
{
    [TypeScriptMessage]
    public class GetAvailableOnlineReservationsResponse : AbstractMessage
    {
        public GetAvailableOnlineReservationsResponse()
        {
            Reservations = new OnlineReservationInListDTO[0];
        }

        public OnlineReservationInListDTO[] Reservations { get; set; }
    }
}

/*
 * Reply to FindOnlineReservationDetailsRequest; unlike the other replies, Reservation starts as
 * null, so readers must handle a reply that holds no reservation.
 */
namespace CALVILIO.POS.Bus.OnlineReservations.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.OnlineReservations.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class FindOnlineReservationDetailsResponse : AbstractMessage
    {
        public FindOnlineReservationDetailsResponse()
        {
            Reservation = null;
        }

        public OnlineReservationInListDTO Reservation { get; set; }
    }
}

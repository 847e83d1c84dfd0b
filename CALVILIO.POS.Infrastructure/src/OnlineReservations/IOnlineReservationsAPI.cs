/*
 * Client for an online reservations service. It lists the available reservations for a date and
 * sale location, marks a reservation as seated or undoes that, attaches a ticket and its payments,
 * records occupied places, moves a reservation to another location and cancels a reservation.
 */
using CALVILIO.POS.Bus.OnlineReservations.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Infrastructure.OnlineReservations
{
    public interface IOnlineReservationsAPI
    {
	    OnlineReservationInListDTO[] GetAvailableReservations(DateTime date, string saleLocationName);

        void SetSeated(string reservationId);
        
        void UndoSetSeated(string reservationId);
     
        void SetTicket(string documentNumber, OnlineReservation reservation, IEnumerable<DocumentPayment> payments);

        /// <summary>
        /// Returns an optional string, so the result may carry no value.
        /// </summary>
        Maybe<string> SetOcuppied(string locationName, int companions, string hour);

        void MoveReservation(string reservationId, string locationName);

        void Cancel(string reservationId);
    }
}

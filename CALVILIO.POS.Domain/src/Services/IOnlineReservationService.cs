/*
 * Reports online reservation events through void methods: creation, close, a walk-in from a
 * Ticket, a move to a TicketLocation, walk-in cancellation and removal.
 */
using CALVILIO.POS.Domain.OnlineReservations;

namespace CALVILIO.POS.Domain.Services
{
    public interface IOnlineReservationService
    {
        void NotifyCreation(OnlineReservation reservation);

        void NotifyClose(OnlineReservation reservation);

        void NotifyWalkInAsync(Ordering.Ticket ticket);

        void NotifyMovementAsync(OnlineReservation reservation, Ordering.TicketLocation targetLocation);

        void NotifyWalkInCancellationAsync(OnlineReservation reservation);

        void NotifyRemovalAsync(OnlineReservation reservation);
    }
}

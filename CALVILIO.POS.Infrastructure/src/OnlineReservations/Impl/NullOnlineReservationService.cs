/*
 * Implements IOnlineReservationService with methods that do nothing, so code wired to it can call
 * any reservation notification and nothing is sent to a reservation system, stored or thrown as a
 * result.
 */
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Infrastructure.OnlineReservations.Impl
{
    public class NullOnlineReservationService : IOnlineReservationService
    {
        public void NotifyCreation(OnlineReservation reservation)
        {
        }

        public void NotifyClose(OnlineReservation reservation)
        {
        }

        public void NotifyWalkInAsync(Domain.Ordering.Ticket ticket)
        {
        }

        public void NotifyMovementAsync(OnlineReservation reservation, Domain.Ordering.TicketLocation targetLocation)
        {
        }

        public void NotifyWalkInCancellationAsync(OnlineReservation reservation)
        {
        }

        public void NotifyRemovalAsync(OnlineReservation reservation)
        {
        }
    }
}

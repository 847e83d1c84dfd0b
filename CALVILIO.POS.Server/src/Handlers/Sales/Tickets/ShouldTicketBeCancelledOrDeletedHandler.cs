/*
 * Decides whether a ticket may be released by cancelling or deleting it. The ticket is fetched for
 * modification, and the lookup failures that were caught become a null ticket, which simply
 * answers no. Both helpers are static, so they can be called without a handler instance.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Common.Exceptions;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;

    public class ShouldTicketBeCancelledOrDeletedHandler : AbstractMessageHandler<ShouldTicketBeCancelledOrDeletedRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IOnlineReservationRepository reservationRepository;

        public ShouldTicketBeCancelledOrDeletedHandler(ITicketRepository ticketRepository, IOnlineReservationRepository reservationRepository)
        {
            this.ticketRepository = ticketRepository;
            this.reservationRepository = reservationRepository;
        }

        public override AbstractMessage Handle(ShouldTicketBeCancelledOrDeletedRequest message)
        {
            var ticket = GetTicketForModificationById(message.TicketId, this.ticketRepository, message.Sender.PosId);

            return new ShouldTicketBeCancelledOrDeletedResponse { Should = ShouldRelease(ticket, this.reservationRepository) };
        }

        /// <summary>
        /// Release is allowed only when the ticket exists, is not frozen, has no online
        /// reservation, and is not in use. The reservation lookup runs only after the earlier
        /// checks pass, because of short-circuit evaluation.
        /// </summary>
        public static bool ShouldRelease(Ticket ticket, IOnlineReservationRepository reservationRepository)
        {
            return ticket != null && !ticket.IsFrozen && !reservationRepository.FindByTicketId(ticket.Id).HasValue && !ticket.IsInUse;
        }

        /// <summary>
        /// DomainException and TicketNotFoundException are both turned into null; any other
        /// exception still propagates.
        /// </summary>
        public static Ticket GetTicketForModificationById(int ticketId, ITicketRepository ticketRepository, int? requesterPosId)
        {
            try
            {
                return ticketRepository.GetForModification(ticketId, requesterPosId);
            }
            catch (DomainException)
            {
            }
            catch (TicketNotFoundException)
            {
            }

            return null;
        }
    }
}

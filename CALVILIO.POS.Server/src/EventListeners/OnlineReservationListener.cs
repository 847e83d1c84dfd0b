/*
 * Keeps online reservations attached to the right ticket as tickets are joined, reopened into
 * drafts or cancelled. It also wakes the reservation manager whenever a sales order, invoice or
 * delivery note is created. Reopening and joining share one move step that carries the reservation
 * from the old ticket to the new one. The move step informs the reservation service of the new
 * location.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.EventListeners
{
    public partial class OnlineReservationListener :
        IDomainEventListener<TicketsJointEvent>,
        IDomainEventListener<TicketCancelledEvent>,
        IDomainEventListener<InvoiceCreatedEvent>,
        IDomainEventListener<DeliveryNoteCreatedEvent>,
        IDomainEventListener<SalesOrderReopenedEvent>, 
        IDomainEventListener<SalesOrderCreatedEvent>,
        IDomainEventListener<DeliveryNoteReopenedEvent>
    {
        private readonly IOnlineReservationRepository reservationRepository;
        private readonly IOnlineReservationManager reservationManager;
        private readonly IOnlineReservationService reservationService;

        public OnlineReservationListener(IOnlineReservationRepository reservationRepository, IOnlineReservationManager reservationManager, IOnlineReservationService reservationService)
        {
            this.reservationRepository = reservationRepository;
            this.reservationManager = reservationManager;
            this.reservationService = reservationService;
        }

        public void Notify(SalesOrderReopenedEvent args)
        {
            // The reservation follows the sales order's ticket into its draft.
            MoveReservation(args.SalesOrder.Ticket, args.DraftOrder.Ticket);
        }

        public void Notify(DeliveryNoteReopenedEvent args)
        {
            // As with sales orders, the delivery note's reservation moves to the draft ticket.
            MoveReservation(args.Note.Ticket, args.Draft.Ticket);
        }

        public void Notify(TicketsJointEvent args)
        {
            MoveReservation(args.OriginTicket, args.TargetTicket);
        }

        /// <summary>
        /// A cancelled ticket keeps no reservation: it is removed and the reservation service told,
        /// as when a reservation is removed by hand.
        /// </summary>
        public void Notify(TicketCancelledEvent args)
        {
            // Apply runs only when a reservation is found for the ticket. Walk-ins get a
            // cancellation notice; other reservations get a removal notice.
            reservationRepository.FindByTicketId(args.Ticket.Id).Apply(r =>
            {
                reservationRepository.Delete(r);
                if (r.IsWalkIn)
                    reservationService.NotifyWalkInCancellationAsync(r);
                else
                    reservationService.NotifyRemovalAsync(r);
            });
        }

        /// <summary>
        /// Both tickets are looked up before any check.
        /// </summary>
        private void MoveReservation(Ticket fromTicket, Ticket toTicket)
        {
            var onlineReservationFromTicket = reservationRepository.FindByTicketId(fromTicket.Id);
            var onlineReservationToTicket = reservationRepository.FindByTicketId(toTicket.Id);

            // A source with no reservation returns before the target is checked. Joining an
            // unreserved ticket into a reserved one therefore succeeds and leaves the target's
            // reservation untouched.
            if (!onlineReservationFromTicket.HasValue)
                return;

            // If both tickets hold a reservation the move fails with a domain exception, so the
            // target never ends up with a second one.
            if (onlineReservationToTicket.HasValue)
            {
                throw new DomainException(Localize.Text(Msg.MSG_CANNOT_JOIN_TICKET_WITH_RESERVATIONS));
            }

            onlineReservationFromTicket.Apply(r =>
            {
                r.ChangeTicket(toTicket);
                reservationService.NotifyMovementAsync(r, toTicket.Location);
            });
        }

        /// <summary>
        /// Creating any of the three document types only wakes the manager; nothing is moved or
        /// deleted.
        /// </summary>
        public void Notify(SalesOrderCreatedEvent args)
        {
            reservationManager.Awake();
        }

        public void Notify(InvoiceCreatedEvent args)
        {
            reservationManager.Awake();
        }

        public void Notify(DeliveryNoteCreatedEvent args)
        {
            reservationManager.Awake();
        }
    }
}

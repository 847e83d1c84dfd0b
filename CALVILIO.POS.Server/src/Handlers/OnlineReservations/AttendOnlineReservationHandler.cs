/*
 * Attaches an online reservation to a ticket. The ticket is loaded for modification, and
 * companions are set only if it has none. An OnlineReservation is built with the payment method
 * flagged for online reservations and an optional manual offer, and a positive prepayment is
 * audited. Any reservation already on the ticket is deleted and audited, the session is flushed,
 * and the new reservation is added, audited and handed to a woken manager. If the ticket's sale
 * location is outside the original location list, the service is notified of the move.
 */
using CALVILIO.POS.Bus.OnlineReservations.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Handlers.Sales.Tickets;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.OnlineReservations
{
	public class AttendOnlineReservationHandler : AutoCommitMessageHandler<AttendOnlineReservationRequest>
	{
		private readonly ITicketRepository ticketRepository;
		private readonly IOnlineReservationRepository reservationRepository;
		private readonly IOnlineReservationManager reservationManager;
		private readonly ITableCompanionsService tableCompanionsService;
		private readonly IAuditEventDAO auditory;
		private readonly IPaymentMethodRepository paymentMethodRepository;
		private readonly IOnlineReservationService reservationService;
		/// <summary>
		/// A second audit DAO, used for the reservation add and remove events, while auditory
		/// records the companions and prepayment events.
		/// </summary>
		private readonly IAuditEventDAO audit;
		private readonly IOfferRepository offerRepository;

		public AttendOnlineReservationHandler(ITicketRepository ticketRepository, IOnlineReservationRepository reservationRepository, IOnlineReservationManager reservationManager, ITableCompanionsService tableCompanionsService, IAuditEventDAO auditory, IPaymentMethodRepository paymentMethodRepository, IOnlineReservationService reservationService, IAuditEventDAO audit, IOfferRepository offerRepository)
		{
			this.ticketRepository = ticketRepository;
			this.reservationRepository = reservationRepository;
			this.reservationManager = reservationManager;
			this.tableCompanionsService = tableCompanionsService;
			this.auditory = auditory;
			this.paymentMethodRepository = paymentMethodRepository;
			this.reservationService = reservationService;
			this.audit = audit;
			this.offerRepository = offerRepository;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(AttendOnlineReservationRequest message)
		{
			var ticket = this.ticketRepository.GetForModification(message.TicketId, message.Sender.PosId);
			// Companions are only set when the ticket has none, so a value already on the ticket
			// takes precedence over message.TableCompanions.
			if (!ticket.TableCompanions.HasValue)
			{
				this.tableCompanionsService.SetTableCompanions(ticket.Id, message.TableCompanions, message.Sender.PosId.Value, message.Sender.UserId.Value);
				SetTableCompanionsHandler.AuditOperation(this.auditory, message, message.TableCompanions, ticket);
			}

			// Takes the first payment method flagged for online reservation payments, or null when
			// none is flagged. ToMaybe turns that result into the Maybe that
			// OnlineReservation.Create accepts.
			var onlinePayment = this.paymentMethodRepository
				.FindAll()
				.FirstOrDefault(m => m.UseAsOnlineReservationPayment)
				.ToMaybe();
			// The offer is looked up by the message's code among manual offers and wrapped the
			// same way.
			var offer = this.offerRepository
				.FindManualOfferByCode(message.OfferCode)
				.ToMaybe();
			var reservation = OnlineReservation.Create(message.ReservationCode, message.Customer, message.Notes, message.StartTime, message.EndTime, offer, message.PrepaymentAmount, onlinePayment, ticket);

			// Only a positive prepayment gets an audit event; the amount is still passed into the
			// reservation whatever its value.
			if (message.PrepaymentAmount > 0)
			{
				this.auditory.Register(Audit.Event(AuditEventType.Ticket_AddReservationPrepayment, message, ticket.GlobalId)
					.Text(Msg.MSG_TICKET_PREVIOUS_PAYMENT_FROM_ONLINE_RESERVATION, Audit.String(ticket), message.PrepaymentAmount, message.ReservationCode));
			}

			// Apply runs only when the ticket already has a reservation, deleting it and auditing
			// its removal with the shared helper from RemoveOnlineReservationHandler.
			this.reservationRepository.FindByTicketId(ticket.Id).Apply(previousReservation =>
			{
				this.reservationRepository.Delete(previousReservation);
				RemoveOnlineReservationHandler.AuditReservationRemoved(this.audit, message, previousReservation);
			});

			// The flush writes the previous reservation's delete before the new reservation is
			// added for the same ticket.
			UnitOfWork.CurrentSession.Flush();
			this.reservationRepository.Add(reservation);
			this.reservationManager.Awake();
			AuditReservationAdded(this.audit, message, reservation);

			if (this.ReservationHasBeenMoved(message.OriginalLocation, ticket.Location))
			{
				// The movement notification is given the ticket's current location.
				this.reservationService.NotifyMovementAsync(reservation, ticket.Location);
			}

			return new AttendOnlineReservationResponse();
		}

		/// <summary>
		/// Records the new reservation's code against its ticket's global id.
		/// </summary>
		private static void AuditReservationAdded(IAuditEventDAO auditEventDAO, AttendOnlineReservationRequest message, OnlineReservation reservation)
		{
			auditEventDAO.Register(Audit.Event(AuditEventType.Ticket_AddOnlineReservation, message, reservation.Ticket.GlobalId)
				.Text(Msg.MSG_TICKET_ADD_ONLINE_RESERVATION, Audit.String(reservation.Ticket), reservation.Code));
		}

		/// <summary>
		/// Returns true when the ticket's sale location name is not in originalLocation, read as a
		/// comma-separated list with each entry trimmed. Example: "Terrace, Hall" becomes
		/// ["Terrace", "Hall"], so a ticket in "Hall" is not moved while one in "Bar" is. The
		/// comparison is exact and case-sensitive.
		/// </summary>
		private bool ReservationHasBeenMoved(string originalLocation, TicketLocation location)
		{
			return !originalLocation.Split(',').Select(x => x.Trim()).ToArray().Contains(location.SaleLocationName);
		}
	}
}

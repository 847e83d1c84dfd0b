/*
 * Removes the online reservation attached to a ticket, if there is one. The reservation is deleted
 * and an audit event recorded. The reservation service is then told with the walk-in cancellation
 * call for walk-ins and the removal call otherwise. A ticket without a reservation gets an empty
 * response and nothing else happens.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.OnlineReservations.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.OnlineReservations
{
	public class RemoveOnlineReservationHandler : AutoCommitMessageHandler<RemoveOnlineReservationRequest>
	{
		private readonly IOnlineReservationRepository repository;
		private readonly IOnlineReservationService service;
		private readonly IAuditEventDAO audit;

		public RemoveOnlineReservationHandler(IOnlineReservationRepository repository, IAuditEventDAO audit, IOnlineReservationService service)
		{
			this.repository = repository;
			this.audit = audit;
			this.service = service;
		}

		protected override AbstractMessage Process(RemoveOnlineReservationRequest request)
		{
			// Apply does nothing when FindByTicketId finds no reservation, so the request does not
			// fail for a ticket without one.
			this.repository.FindByTicketId(request.TicketId).Apply(r =>
			{
				this.repository.Delete(r);
				AuditReservationRemoved(this.audit, request, r);

				// IsWalkIn picks which of the two service notifications is sent; exactly one is
				// sent per removed reservation.
				if (r.IsWalkIn)
				{
					this.service.NotifyWalkInCancellationAsync(r);
				}
				else
				{
					this.service.NotifyRemovalAsync(r);
				}
			});

			return new RemoveOnlineReservationResponse();
		}

		/// <summary>
		/// Public and static so AttendOnlineReservationHandler can audit a replaced reservation
		/// with it. It takes the base AbstractMessage so requests of either type are accepted, and
		/// it logs the reservation code against its ticket's global id.
		/// </summary>
		public static void AuditReservationRemoved(IAuditEventDAO auditEventDAO, AbstractMessage request, OnlineReservation reservation)
		{
			auditEventDAO.Register(Audit.Event(AuditEventType.Ticket_RemoveOnlineReservation, request, reservation.Ticket.GlobalId)
				.Text(Msg.MSG_TICKET_REMOVE_ONLINE_RESERVATION, Audit.String(reservation.Ticket), reservation.Code));
		}
	}
}

/*
 * Releases a ticket inside a transaction that it opens and commits itself. A ticket that cannot be
 * found is reported as already deleted or cancelled. Otherwise a shared check decides whether the
 * ticket should go: if so, its drafts are removed and it is either deleted or turned into a
 * cancellation. If not, it is only marked as released by the user.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
	public partial class ReleaseTicketHandler : AbstractMessageHandler<ReleaseTicketRequest>
	{
		private readonly ITicketRepository ticketRepository;
		private readonly IPosRepository posRepository;
		private readonly IUserRepository userRepository;
		private readonly ICancellationRepository cancellationRepository;
		private readonly ISalesOrderDraftRepository salesOrderDraftRepository;
		private readonly IOnlineReservationRepository reservationRepository;
		private readonly IDeliveryNoteDraftRepository deliveryNoteDraftRepository;

		public ReleaseTicketHandler(ITicketRepository ticketRepository, ISalesOrderDraftRepository salesOrderDraftRepository, IPosRepository posRepository, IUserRepository userRepository, ICancellationRepository cancellationRepository, IOnlineReservationRepository reservationRepository, IDeliveryNoteDraftRepository deliveryNoteDraftRepository)
		{
			this.ticketRepository = ticketRepository;
			this.salesOrderDraftRepository = salesOrderDraftRepository;
			this.deliveryNoteDraftRepository = deliveryNoteDraftRepository;

			this.posRepository = posRepository;
			this.userRepository = userRepository;
			this.cancellationRepository = cancellationRepository;
			this.reservationRepository = reservationRepository;
		}

		public override AbstractMessage Handle(ReleaseTicketRequest message)
		{
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				var ticket = ShouldTicketBeCancelledOrDeletedHandler
					.GetTicketForModificationById(message.TicketId, ticketRepository, message.Sender.PosId);

				if (ticket == null)
				{
					// A missing ticket has already gone, so the response reports it as deleted or
					// cancelled and nothing is changed.
					return new ReleaseTicketResponse { HasBeenDeletedOrCancelled = true };
				}

				var ticketShouldBeCancelledOrDeleted = ShouldTicketBeCancelledOrDeletedHandler.ShouldRelease(ticket, reservationRepository);

				if (ticketShouldBeCancelledOrDeleted)
				{
					DeleteOrCancelTicket(message, ticket);
				}
				else if (!ticket.IsFrozen && message.ReleasedByCurrentUser)
				{
					// A ticket that stays is marked only when it is not frozen and the request
					// says the current user released it; otherwise it is left as it is.
					ticket.ReleasedByUser();
				}

				tx.Commit();

				return new ReleaseTicketResponse { HasBeenDeletedOrCancelled = ticketShouldBeCancelledOrDeleted };
			}
		}

		/// <summary>
		/// A ticket whose lines were all cancelled is kept as a cancellation; any other one is
		/// deleted. Its drafts go first.
		/// </summary>
		private void DeleteOrCancelTicket(ReleaseTicketRequest message, Ticket ticket)
		{
			salesOrderDraftRepository.DeleteByTicket(ticket);
			deliveryNoteDraftRepository.DeleteByTicket(ticket);
			if (!AllLinesAreCancelled(ticket))
			{
				ticketRepository.Delete(ticket);
				return;
			}

			// Reached only when every line was cancelled. The cancellation is dated on the POS
			// business day at the current time truncated to seconds, typed Error with an empty
			// text, and saved through the cancellation repository.
			var pos = posRepository.FindById(message.Sender.PosId.Value);
			var user = userRepository.FindById(message.Sender.UserId.Value);
			CALVILIO.POS.Domain.Documents.Cancellation.Create(new CALVILIO.POS.Domain.Documents.CreateCancellationParams(pos, user, pos.GetBusinessDay(), CALVILIO.Common.System.SystemTime.NowTruncToSeconds(), CALVILIO.POS.Common.Ordering.CancellationType.Error, string.Empty)
				.SaveUsing(cancellationRepository.Add), ticket);
		}

		private bool AllLinesAreCancelled(Ticket ticket)
		{
			// For example, two lines that were both cancelled give 0 live and 2 in total, so true.
			// A ticket that never had lines gives 0 and 0, so false, and it is deleted.
			return ticket.Lines.Count == 0 && ticket.LinesIncludingCancelled.Count > 0;
		}
	}
}

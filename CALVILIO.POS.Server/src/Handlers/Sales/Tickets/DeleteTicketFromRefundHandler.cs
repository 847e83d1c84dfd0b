/*
 * Discards a refund ticket the POS no longer needs. The ticket is fetched for modification under
 * the sender's POS. When nothing comes back or the ticket is frozen, nothing is deleted, and the
 * request still succeeds with an empty response.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets {

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;


    public class DeleteTicketFromRefundHandler : AutoCommitMessageHandler<DeleteTicketFromRefundRequest> {
        private readonly ITicketRepository ticketRepository;

        public DeleteTicketFromRefundHandler(ITicketRepository ticketRepository) {
            this.ticketRepository = ticketRepository;
        }

        protected override AbstractMessage Process(DeleteTicketFromRefundRequest request) {
            var ticket = this.ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
            if (ticket != null && !ticket.IsFrozen) {
                this.ticketRepository.Delete(ticket);
            }

            return new DeleteTicketFromRefundResponse();
        }
    }
}

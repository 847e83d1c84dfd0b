/*
 * Loads one ticket for modification inside an explicit transaction and can also claim it for the
 * requesting user. The ticket is mapped to a DTO before the transaction is committed, so the
 * response shows any claim made in the same call.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;
    using CALVILIO.Stack.Persistence;

    public class GetTicketByIdHandler : AbstractMessageHandler<GetTicketByIdRequest>
    {
        private readonly ITicketRepository repository;
        private readonly IUserRepository userRepository;
        private readonly IMapper<Ticket, TicketDTO> mapper;

        public GetTicketByIdHandler(ITicketRepository repository, IMapper<Ticket, TicketDTO> mapper, IUserRepository userRepository)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.userRepository = userRepository;
        }

        public override AbstractMessage Handle(GetTicketByIdRequest message)
        {
            using (var trans = UnitOfWork.Current.BeginTransaction())
            {
                // The ticket is loaded for modification, not read-only, because claiming it
                // changes its state.
                var ticket = this.repository.GetForModification(message.TicketId);

                if (message.ClaimTicket)
                {
                    // Needs the sender's UserId; Nullable.Value throws when it is null.
                    var user = this.userRepository.FindById(message.Sender.UserId.Value);
                    ticket.ClaimedBy(user);
                }

                var ticketDto = this.mapper.Map(ticket);

                var res = new GetTicketByIdResponse { Ticket = ticketDto };
                // The commit happens only after mapping succeeds; if an exception is thrown first,
                // Commit is skipped.
                trans.Commit();
                return res;
            }
        }
    }
}

/*
 * Reassigns the opener user of a ticket. The ticket is loaded for modification together with the
 * sender's POS id, and the target user is looked up by id. The ticket is then changed to that
 * user, and an audit event naming the user is registered.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    using Res = CALVILIO.POS.Common.Localization.Res;


    public class ChangeTicketOpenerUserHandler : AutoCommitMessageHandler<ChangeTicketOpenerUserRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IUserRepository userRepository;
        private readonly IAuditEventDAO auditory;


        public ChangeTicketOpenerUserHandler(ITicketRepository ticketRepository, IUserRepository userRepository, IAuditEventDAO auditory)
        {
            this.ticketRepository = ticketRepository;
            this.userRepository = userRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(ChangeTicketOpenerUserRequest request)
        {
            var ticket = ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
            var user = userRepository.FindById(request.UserId);

            ticket.ChangeOpenerUser(user);

            // Registered after ChangeOpenerUser, with the ticket's global id as the audited entity
            // and the new user's name in the message text.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_ChangeOpenerUser, request, ticket.GlobalId)
                .Text(Res.Msg.MSG_TICKET_OPENER_USER_CHANGED, user.Name));

            return new ChangeTicketOpenerUserRequest();
        }
    }
}

/*
 * Makes a chosen user the recorded creator of one ticket line and audits the change with that
 * user's name.
 */
using System;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class SetTicketLineCreatorHandler : AutoCommitMessageHandler<SetTicketLineCreatorRequest>
    {
        readonly ITicketRepository repository;
        readonly IAuditEventDAO auditory;
        readonly IUserRepository userRepository;

        public SetTicketLineCreatorHandler(ITicketRepository repository, IAuditEventDAO auditory, IUserRepository userRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.userRepository = userRepository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(SetTicketLineCreatorRequest message)
        {
            var ticket = repository.GetForModification(message.TicketId, message.Sender.PosId);
            var line = ticket.GetLineById(message.TicketLineId);
            // The creator is resolved through the user repository, and SetLineCreator gets the
            // loaded user's Id, not the raw CreatorId.
            var user = userRepository.FindById(message.CreatorId);
            ticket.SetLineCreator(line, user.Id);

            // The text names the user and the line but not the ticket; the ticket is still linked
            // through GlobalId.
            auditory.Register(Audit.Event(AuditEventType.Ticket_SetLineCreator, message, ticket.GlobalId)
                .Text(Msg.MSG_TICKET_LINE_USER_ESTABLISHED, user.Name, Audit.String(line, false)));

            return new SetTicketLineCreatorResponse();
        }
    }
}

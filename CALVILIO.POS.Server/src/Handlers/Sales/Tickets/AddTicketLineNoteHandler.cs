/*
 * Sets or clears the note on one line of a ticket open for modification and audits it. The note is
 * applied first. An empty or null note is then logged as a deletion and any other text as an added
 * note, both under the Ticket_AddNote event type.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class AddTicketLineNoteHandler : AutoCommitMessageHandler<AddTicketLineNoteRequest>
    {
        private readonly ITicketRepository repository;
        private readonly IAuditEventDAO auditory;

        public AddTicketLineNoteHandler(ITicketRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(AddTicketLineNoteRequest request)
        {
            // The ticket is fetched with the sending POS id for modification before the line is
            // looked up on it.
            var ticket = repository.GetForModification(request.TicketId, request.Sender.PosId);
            var line = ticket.GetLineById(request.TicketLineId);

            // Called with the note as given, including empty, so clearing goes through the same
            // ticket method as setting.
            ticket.AddNote(line, request.Note);
            if (string.IsNullOrEmpty(request.Note))
            {
                auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_AddNote, request, ticket.GlobalId).Text(Res.Msg.MSG_TICKET_LINE_NOTE_DELETED, Audit.String(ticket), Audit.String(line, false)));
            }
            else
            {
                auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_AddNote, request, ticket.GlobalId).Text(Res.Msg.MSG_TICKET_LINE_NOTE_ADDED, Audit.String(ticket), request.Note, Audit.String(line, false)));
            }

            return new AddTicketLineNoteResponse();
        }
    }
}

/*
 * Accepts, for one kitchen display, both served preparations and pending cancellations in a single
 * request, auditing each ticket. Served entries are handled inline: each ticket is loaded for
 * modification, its lines are filtered by the requested ids, marked as served and audited with the
 * display's name. Cancelled entries are then passed, ticket by ticket, to
 * AcceptPreparationCancellationHandler.AcceptPreparationCancellation, so served lines are
 * processed before any cancellation. A ticket named in both lists goes through GetForModification
 * once per list.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.KDS
{
    public class AcceptServedPreparationHandler
        : AutoCommitMessageHandler<AcceptServedPreparationRequest>
    {
        private readonly ITicketRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IKitchenDisplayRepository displayRepository;

        public AcceptServedPreparationHandler(ITicketRepository repository, IAuditEventDAO auditory, IKitchenDisplayRepository displayRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.displayRepository = displayRepository;
        }

        protected override AbstractMessage Process(AcceptServedPreparationRequest request)
        {
            var display = displayRepository.FindById(request.DisplayId);
            request.Lines.Each(l =>
                               {
                                   var ticket = repository.GetForModification(l.TicketId);
                                   // Unlike the cancellation path, lines are picked by filtering
                                   // ticket.Lines. Unknown ids are dropped, duplicates collapse
                                   // and the result follows the ticket's own line order; an empty
                                   // result is still passed on and audited.
                                   var lines = ticket.Lines
                                                     .Where(tl => tl.Id.IsIn(l.LineIds))
                                                     .ToArray();
                                   ticket.AcceptServedPreparations(lines);
                                   auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Preparation_Served_Accept,
                                                                 request.Sender,
                                                                 ticket.GlobalId)
                                                          .Text(Res.Msg.MSG_PREPARATION_SERVED_ACCEPTED, Audit.String(ticket), display.Name)
                                                          .Details(Audit.Details(lines, true)));
                               }
            );
            request.CancelledLines.Each(line =>
                                        {
                                            var ticket = repository.GetForModification(line.TicketId);
                                            var lines = line.LineIds.Select(id => ticket.GetLineById(id)).ToArray();

                                            // The array has one element per requested id, so this
                                            // skips the call only when the entry carries no line
                                            // ids, which avoids an audit event with no lines.
                                            if (lines.Any())
                                            {
                                                AcceptPreparationCancellationHandler.AcceptPreparationCancellation(request.Sender, auditory, display, ticket, lines);
                                            }
                                        }
            );
            return new AcceptServedPreparationResponse();
        }
    }
}

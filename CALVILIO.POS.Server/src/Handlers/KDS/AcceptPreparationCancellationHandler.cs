/*
 * Accepts, on behalf of a kitchen display, the cancellation of ticket lines that were being
 * prepared, and records an audit event for each ticket touched. Process looks the display up once.
 * For each ticket entry it loads the ticket for modification, resolves the line ids to lines and
 * passes them to the static AcceptPreparationCancellation. The served-preparation handler calls
 * that same static method, so the state change and its audit entry live in one place.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.KDS
{
    public class AcceptPreparationCancellationHandler
        : AutoCommitMessageHandler<AcceptPreparationCancellationRequest>
    {
        private readonly ITicketRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IKitchenDisplayRepository displayRepository;

        public AcceptPreparationCancellationHandler(ITicketRepository repository, IAuditEventDAO auditory, IKitchenDisplayRepository displayRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.displayRepository = displayRepository;
        }

        protected override AbstractMessage Process(AcceptPreparationCancellationRequest request)
        {
            // The display is read once and reused for every ticket entry; only its Name is used,
            // as text in the audit message.
            var display = displayRepository.FindById(request.DisplayId);
            request.Lines.Each(l =>
                               {
                                   var ticket = repository.GetForModification(l.TicketId);
                                   // Ids are resolved one by one through GetLineById, so the array
                                   // keeps the request's order and any duplicate ids, with one
                                   // element per requested id.
                                   var lines = l.LineIds.Select(id => ticket.GetLineById(id)).ToArray();
                                   AcceptPreparationCancellation(request.Sender, auditory, display, ticket, lines);
                               }
            );

            return new AcceptPreparationCancellationResponse();
        }

        public static void AcceptPreparationCancellation(SenderDTO sender, IAuditEventDAO auditory,
                                                          KitchenDisplay display, Ticket ticket,
                                                          IEnumerable<TicketLine> lines)
        {
            // The ticket changes first; if it throws, the audit registration below is never
            // reached.
            ticket.AcceptPreparationCancellation(lines);
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Preparation_Cancellation_Accept, sender, ticket.GlobalId)
                                   .Text(Res.Msg.MSG_PREPARATION_CANCELLATION_ACCEPTED, Audit.String(ticket), display.Name)
                                   .Details(Audit.Details(lines, true))
            );
}
    }
}

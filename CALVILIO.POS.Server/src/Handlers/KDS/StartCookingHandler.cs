/*
 * Marks kitchen-display lines as started cooking and accepts any cancellations the display reports
 * in the same request. For each ticket entry, the ticket is loaded for modification, the listed
 * line ids are resolved on it, StartCooking is applied and an audit event with the display's name
 * is registered. Cancelled entries are handled afterwards by the same flow ServePreparationHandler
 * uses, and nothing is printed.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Bus.KDS.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using Castle.Windsor;

namespace CALVILIO.POS.Server.Handlers.KDS
{
    public class StartCookingHandler : AutoCommitMessageHandler<StartCookingRequest>
    {
        private readonly ITicketRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IKitchenDisplayRepository displayRepository;

        public StartCookingHandler(ITicketRepository repository, IAuditEventDAO auditory, IKitchenDisplayRepository displayRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.displayRepository = displayRepository;
        }

        protected override AbstractMessage Process(StartCookingRequest request)
        {
            // The display is loaded once and used for every entry, both for its name in the audit
            // text and for the cancellation handler.
            var display = displayRepository.FindById(request.DisplayId);

            request.Lines.Each(line =>
            {
                var ticket = repository.GetForModification(line.TicketId);
                var lines = line.LineIds.Select(id => ticket.GetLineById(id)).ToArray();
                // StartCooking runs before the audit event, so the registered details describe the
                // lines after the change.
                ticket.StartCooking(lines);
                auditory.Register(
                    Audit
                        .Event(AuditEventType.Preparation_Start, request, ticket.GlobalId)
                        .Text(Msg.MSG_PREPARATION_STARTED, Audit.String(ticket), display.Name)
                        .Details(Audit.Details(lines, true))
                        );
            });
            // Cancellations are processed only after every start-cooking entry. Entries whose line
            // ids resolve to no lines are skipped, so no cancellation is accepted or audited for
            // them.
            request.CancelledLines.Each(line =>
            {
                var ticket = repository.GetForModification(line.TicketId);
                var lines = line.LineIds.Select(id => ticket.GetLineById(id)).ToArray();
                if (lines.Any())
                {
                    AcceptPreparationCancellationHandler.AcceptPreparationCancellation(request.Sender, auditory, display, ticket, lines);
                }
            });

            return new StartCookingResponse();
        }
    }
}

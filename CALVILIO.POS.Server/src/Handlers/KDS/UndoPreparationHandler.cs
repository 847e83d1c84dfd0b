/*
 * Reverts the preparation state of kitchen-display lines and audits it. For each ticket entry in
 * the request, the ticket is loaded for modification, its listed lines are resolved and
 * UndoPreparation is applied to them. Then one Preparation_Undo audit event naming the display is
 * registered. Unlike the serve and start-cooking handlers, it processes no cancelled lines and
 * prints nothing.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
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
    public class UndoPreparationHandler : AutoCommitMessageHandler<UndoPreparationRequest>
    {
        private readonly ITicketRepository repository;
        private readonly IKitchenDisplayRepository displayRepository;
        private readonly IAuditEventDAO auditory;

        public UndoPreparationHandler(ITicketRepository repository, IAuditEventDAO auditory, IKitchenDisplayRepository displayRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.displayRepository = displayRepository;
        }

        protected override AbstractMessage Process(UndoPreparationRequest request)
        {
            // The display is read only for its name in the audit text.
            var display = displayRepository.FindById(request.DisplayId);

            request.Lines.Each(line =>
            {
                var ticket = repository.GetForModification(line.TicketId);
                var lines = line.LineIds.Select(id => ticket.GetLineById(id)).ToArray();
                // Undo is applied before auditing, so the audit details record the lines after
                // their state has been reverted.
                ticket.UndoPreparation(lines);
                auditory.Register(
                    Audit
                        .Event(AuditEventType.Preparation_Undo, request, ticket.GlobalId)
                        .Text(Msg.MSG_PREPARATION_UNDONE, Audit.String(ticket), display.Name)
                        .Details(Audit.Details(lines, true))
                        );
            });
            return new UndoPreparationResponse();
        }
    }
}

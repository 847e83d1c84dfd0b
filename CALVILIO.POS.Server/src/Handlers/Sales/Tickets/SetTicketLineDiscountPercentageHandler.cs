/*
 * Sets a percentage discount on one ticket line and audits it inside a transaction this handler
 * opens itself, unlike the auto-commit handlers beside it. Handle begins the transaction on the
 * current unit of work, changes the line, registers the audit records and commits last.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class SetTicketLineDiscountPercentageHandler : AbstractMessageHandler<SetTicketLineDiscountPercentageRequest>
    {
        readonly ITicketRepository repository;
        readonly IAuditEventDAO auditory;

        public SetTicketLineDiscountPercentageHandler(ITicketRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        public override AbstractMessage Handle(SetTicketLineDiscountPercentageRequest message)
        {
            // Every step, the audit registrations included, runs inside this transaction; Commit
            // is reached only if none of them throws.
            using (var trx = Stack.Persistence.UnitOfWork.Current.BeginTransaction())
            {
                var ticket = repository.GetForModification(message.TicketId, message.Sender.PosId);
                var line = ticket.GetLineById(message.TicketLineId);

                // Percentage arrives whole, so 25 is applied as 0.25; a line that turns free
                // through this change gets an extra on-the-house record.
                if (line.IsChangedIntoFreeAfter(() => ticket
                    .SetDiscountRate(line, message.Percentage / 100M, message.Sender.UserId.Value)))
                {
                    auditory.Register(Audit.Event(AuditEventType.Ticket_AddFreeLine, message, ticket.GlobalId)
                        .Text(Msg.MSG_TICKET_LINE_WAS_ON_THE_HOUSE, Audit.String(ticket), Audit.String(line, false)));
                }

                // 0 is logged as removed even when the line had no percentage before; any other
                // value is logged as established.
                if (message.Percentage == 0M)
                {
                    auditory.Register(Audit.Event(AuditEventType.Ticket_SetLinePercentageDiscount, message, ticket.GlobalId)
                        .Text(Msg.MSG_TICKET_LINE_DISCOUNT_REMOVED, Audit.String(ticket), Audit.String(line, false)));
                }
                else
                {
                    auditory.Register(Audit.Event(AuditEventType.Ticket_SetLinePercentageDiscount, message, ticket.GlobalId)
                        .Text(Msg.MSG_TICKET_LINE_PERCENTAGE_DISCOUNT_ESTABLISHED, Audit.String(ticket), message.Percentage,
                        Audit.String(line, false)));
                }

                // Placed after the audit records so they share the transaction with the line
                // change.
                trx.Commit();

                return new SetTicketLineDiscountPercentageResponse();
            }
        }
    }
}

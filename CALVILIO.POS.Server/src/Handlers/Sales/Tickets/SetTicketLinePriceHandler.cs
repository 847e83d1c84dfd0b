/*
 * Handles a request to set the price of one ticket line inside a transaction it opens itself. The
 * ticket is loaded for modification on behalf of the sending POS, the line is found in it, and the
 * new price is applied through the ticket. When that change turns the line free, an on-the-house
 * audit event is registered before the price event. The transaction is committed only after both
 * registrations.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using System;

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;
    using CALVILIO.Stack.Persistence;
    using Msg = CALVILIO.POS.Common.Localization.Res.Msg;

    public class SetTicketLinePriceHandler : AbstractMessageHandler<SetTicketLinePriceRequest>
    {
        private readonly ITicketRepository repository;

        private readonly IAuditEventDAO auditory;

        public SetTicketLinePriceHandler(ITicketRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        public override AbstractMessage Handle(SetTicketLinePriceRequest message)
        {
            // Unlike the auto-commit handlers, this one opens the transaction itself and must
            // reach Commit explicitly.
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var ticket = this.repository.GetForModification(message.TicketId, message.Sender.PosId);
                var line = ticket.GetLineById(message.TicketLineId);
                // The lambda performs the price change, so the line can compare its state before
                // and after; the condition is true only if the new price turned the line free.
                if (line.IsChangedIntoFreeAfter(() => ticket.SetNewPrice(line, message.Price)))
                {
                    this.auditory.Register(
                        Audit.Event(AuditEventType.Ticket_AddFreeLine, message, ticket.GlobalId)
                            .Text(Msg.MSG_TICKET_LINE_WAS_ON_THE_HOUSE, Audit.String(ticket), Audit.String(line)));
                }

                // The price change is always audited, even when a free-line event was already
                // recorded above.
                this.auditory.Register(
                    Audit.Event(AuditEventType.Ticket_SetLinePrice, message, ticket.GlobalId)
                        .Text(Msg.MSG_TICKET_LINE_PRICE_ESTABLISHED, Audit.String(ticket), message.Price, Audit.String(line)));

                // Commit is reached only after the price change and all of its audit events have
                // been registered.
                tx.Commit();
                return new SetTicketLinePriceResponse();
            }
        }
    }
}

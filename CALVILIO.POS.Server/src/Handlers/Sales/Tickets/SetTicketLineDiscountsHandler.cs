/*
 * Sets both the cash discount and the percentage discount of one ticket line and audits each kind.
 * The line's earlier discounts are read first, both setters run inside one IsChangedIntoFreeAfter
 * check, and each kind then gets an established record, a removed record or none.
 */
using System;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class SetTicketLineDiscountsHandler : AutoCommitMessageHandler<SetTicketLineDiscountsRequest>
    {
        readonly ITicketRepository repository;
        readonly IAuditEventDAO auditory;

        public SetTicketLineDiscountsHandler(ITicketRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(SetTicketLineDiscountsRequest request)
        {
            var ticket = repository.GetForModification(request.TicketId, request.Sender.PosId);

            var line = ticket.GetLineById(request.TicketLineId);

            // Taken before the setters run; they decide whether a zero in the request counts as a
            // removal.
            bool removedCashDiscount = line.CashDiscount != 0M;
            bool removedPercentageDiscount = line.DiscountPercentage != 0M;

            // Both setters share one lambda, so the on-the-house record is written at most once
            // for the pair.
            if (line.IsChangedIntoFreeAfter(() =>
            {
                ticket.SetCashDiscount(line, request.CashDiscount, request.Sender.UserId.Value);
                // DiscountPercentage is whole: 10 becomes 0.1.
                ticket.SetDiscountRate(line, request.DiscountPercentage / 100M, request.Sender.UserId.Value);
            }))
            {
                auditory.Register(Audit.Event(AuditEventType.Ticket_AddFreeLine, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_LINE_WAS_ON_THE_HOUSE, Audit.String(ticket), Audit.String(line, false)));
            }

            // A nonzero amount, negatives included, logs established; zero logs removed only if
            // the line had a cash discount before, else nothing.
            if (request.CashDiscount != 0M)
            {
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetLineCashDiscount, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_LINE_CASH_DISCOUNT_ESTABLISHED, Audit.String(ticket), request.CashDiscount, Audit.String(line, false)));
            }
            else if (removedCashDiscount)
            {
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetLineCashDiscount, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_LINE_DISCOUNT_REMOVED, Audit.String(ticket), Audit.String(line, false)));
            }

            // Trace: a line with 10% and no cash discount, given 0 and 0, gets one removed record,
            // for the percentage only.
            if (request.DiscountPercentage != 0M)
            {
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetLinePercentageDiscount, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_LINE_PERCENTAGE_DISCOUNT_ESTABLISHED, Audit.String(ticket), request.DiscountPercentage,
                        Audit.String(line, false)));
            }
            else if (removedPercentageDiscount)
            {
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetLinePercentageDiscount, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_LINE_DISCOUNT_REMOVED, Audit.String(ticket), Audit.String(line, false)));
            }

            return new SetTicketLineDiscountsResponse();
        }
    }
}

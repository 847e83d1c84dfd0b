/*
 * Replaces a ticket's cash discount and percentage discount in one request and writes an audit
 * record for each kind that was set or cleared. The removed flags are read from the ticket before
 * either setter runs and then weighed against the request, which gives an established text, a
 * removed text or no record.
 */
using System;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class SetTicketDiscountsHandler : AutoCommitMessageHandler<SetTicketDiscountsRequest>
    {
        readonly ITicketRepository repository;
        readonly IAuditEventDAO auditory;

        public SetTicketDiscountsHandler(ITicketRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(SetTicketDiscountsRequest request)
        {
            var ticket = repository.GetForModification(request.TicketId, request.Sender.PosId);

            // Captured before the setters overwrite the values; they only matter when the request
            // sets that discount to zero.
            bool removedCashDiscount = ticket.CashDiscount != 0M;
            // A percentage that comes from the default discount is not counted, so clearing it
            // writes no removed record.
            bool removedPercentageDiscount = ticket.DiscountPercentage != 0M && !ticket.IsDefaultDiscountApplied;


            ticket.SetCashDiscount(request.CashDiscount, request.Sender.UserId.Value);
            // The request carries a whole percentage: 15 becomes a rate of 0.15.
            ticket.SetDiscountRate(request.DiscountPercentage / 100M, request.Sender.UserId.Value);

            if (request.CashDiscount != 0M)
            {
                // Logs the ticket's cash discount as it stands after SetCashDiscount, not the raw
                // request value.
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetCashDiscount, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_CASH_DISCOUNT_ESTABLISHED, Audit.String(ticket), ticket.CashDiscount));
            }
            else if (removedCashDiscount)
            {
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetCashDiscount, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_CASH_DISCOUNT_REMOVED, Audit.String(ticket)));
            }

            // IsDefaultDiscountApplied is read here after SetDiscountRate, while the removed flag
            // read it before; a request of 0 with no earlier non-default percentage writes
            // nothing.
            if (request.DiscountPercentage > 0M && !ticket.IsDefaultDiscountApplied)
            {
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetDiscountRate, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_PERCENTAGE_DISCOUNT_ESTABLISHED, Audit.String(ticket), request.DiscountPercentage));
            }
            else if (removedPercentageDiscount)
            {
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetDiscountRate, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_PERCENTAGE_DISCOUNT_REMOVED, Audit.String(ticket)));
            }

            return new SetTicketDiscountsResponse();
        }
    }
}

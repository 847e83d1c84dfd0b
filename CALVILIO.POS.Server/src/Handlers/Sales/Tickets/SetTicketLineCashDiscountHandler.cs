/*
 * Applies a cash discount to one ticket line and audits it. The setter runs inside
 * IsChangedIntoFreeAfter so the line can be checked around the change. If the line turns free, an
 * on-the-house record is written first, and one discount record always follows.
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
    public class SetTicketLineCashDiscountHandler : AutoCommitMessageHandler<SetTicketLineCashDiscountRequest>
    {
        readonly ITicketRepository repository;
        readonly IAuditEventDAO auditory;

        public SetTicketLineCashDiscountHandler(ITicketRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(SetTicketLineCashDiscountRequest message)
        {
            var ticket = repository.GetForModification(message.TicketId, message.Sender.PosId);
            var line = ticket.GetLineById(message.TicketLineId);

            // The lambda is the only place the discount is applied; calling the setter outside it
            // would bypass the free-line check.
            if (line.IsChangedIntoFreeAfter(() => ticket.SetCashDiscount(line, message.Discount, message.Sender.UserId.Value)))
            {
                auditory.Register(Audit.Event(AuditEventType.Ticket_AddFreeLine, message, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_LINE_WAS_ON_THE_HOUSE, Audit.String(ticket), Audit.String(line, false)));
            }

            // Zero is logged as removed whether or not the line had a discount; any other amount,
            // negatives included, is logged as established with the requested value.
            if (message.Discount == 0M)
            {
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetLineCashDiscount, message, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_LINE_DISCOUNT_REMOVED, Audit.String(ticket), Audit.String(line, false)));
            }
            else
            {
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetLineCashDiscount, message, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_LINE_CASH_DISCOUNT_ESTABLISHED, Audit.String(ticket), message.Discount, Audit.String(line, false)));
            }
            return new SetTicketLineCashDiscountResponse();
        }
    }
}

/*
 * Moves one ticket line to another preparation order and audits the change. The ticket, its line
 * and the target preparation order are each loaded before SetPreparationOrder runs, and the audit
 * text names the ticket, the new order and the line.
 */
using System;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class SetTicketLinePreparationOrderHandler : AutoCommitMessageHandler<SetTicketLinePreparationOrderRequest>
    {
        /// <summary>
        /// Source of the preparation order the line is moved to.
        /// </summary>
        readonly IPreparationOrderRepository preparationOrderRepository;
        private readonly ITicketRepository ticketRepository;
        readonly IAuditEventDAO auditory;

        public SetTicketLinePreparationOrderHandler(IPreparationOrderRepository preparationOrderRepository, 
            ITicketRepository ticketRepository, IAuditEventDAO auditory)
        {
            this.preparationOrderRepository = preparationOrderRepository;
            this.auditory = auditory;
            this.ticketRepository = ticketRepository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(SetTicketLinePreparationOrderRequest request)
        {
            var ticket = ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
            var line = ticket.GetLineById(request.TicketLineId);
            // Looked up by the request's id; its Name feeds the audit text below.
            var preparationOrder = preparationOrderRepository.FindById(request.PreparationOrderId);

            ticket.SetPreparationOrder(line, preparationOrder);
            // Only the new order's name is recorded; the order the line had before does not appear
            // in the text.
            auditory.Register(Audit.Event(AuditEventType.Ticket_SetLinePreparationOrder, request, ticket.GlobalId)
                .Text(Msg.MSG_TICKET_LINE_PREPARATION_ORDER_CHANGED, 
                    Audit.String(ticket),
                    preparationOrder.Name, 
                    Audit.String(line, false)));

            return new SetTicketLinePreparationOrderResponse();
        }
    }
}

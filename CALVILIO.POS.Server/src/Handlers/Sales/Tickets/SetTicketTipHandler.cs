/*
 * Handles a request to set a ticket's tip settings. It rejects a missing ticket, resolves the tip
 * tax, builds a fixed tip from the request's percentage and options, and stores it on the ticket.
 * An audit event then describes the ticket's resulting tip settings.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Common.Exceptions;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain.Accounting;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;
    using Msg = CALVILIO.POS.Common.Localization.Res.Msg;

    public class SetTicketTipHandler : AutoCommitMessageHandler<SetTicketTipRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IVatRepository vatRepository;
        private readonly IAuditEventDAO audit;

        public SetTicketTipHandler(ITicketRepository ticketRepository, IVatRepository vatRepository, IAuditEventDAO audit)
        {
            this.ticketRepository = ticketRepository;
            this.vatRepository = vatRepository;
            this.audit = audit;
        }

        protected override AbstractMessage Process(SetTicketTipRequest request)
        {
            var ticket = this.ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
            // If the repository returns null, this throws a DomainException with a localized
            // "ticket does not exist" message.
            if (ticket == null)
            {
                throw new DomainException(Localize.Text(Msg.MSG_TICKET_DOES_NOT_EXIST));
            }

            // A tax id of 0 selects Vat.Null with no repository lookup.
            var tipTax = request.TipTax.Id == 0 ? Vat.Null : this.vatRepository.FindById(request.TipTax.Id);
            // 12.5 percent becomes 12.5 / 100m = 0.125m. Unlike the service charge, the Vat object
            // itself is passed.
            var tip = new FixedTipSettings(request.TipPercentage / 100m, tipTax, request.ApplyTo, request.IgnoreTicketDiscounts);
            ticket.SetTipSettings(tip);

            // The audit reads TipSettings back from the ticket after the change.
            this.audit.Register(Audit.Event(AuditEventType.Ticket_SetTipSettings, request, ticket.GlobalId)
                .Text(Msg.MSG_TICKET_SET_TIP_SETTINGS, Audit.String(ticket), Audit.String(ticket.TipSettings)));

            return new SetTicketTipResponse();
        }
    }
}

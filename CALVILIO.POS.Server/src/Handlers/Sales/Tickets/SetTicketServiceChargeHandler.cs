/*
 * Handles a request to set a service charge on a ticket. It rejects a missing ticket, resolves the
 * tax to apply to the charge, builds the charge from the request's percentage and options, and
 * applies it through the ticket. The audit event describes the charge as the ticket holds it after
 * the change.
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

    public class SetTicketServiceChargeHandler : AutoCommitMessageHandler<SetTicketServiceChargeRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly IVatRepository vatRepository;
        private readonly IAuditEventDAO audit;

        public SetTicketServiceChargeHandler(ITicketRepository ticketRepository, IVatRepository vatRepository, IAuditEventDAO audit)
        {
            this.ticketRepository = ticketRepository;
            this.vatRepository = vatRepository;
            this.audit = audit;
        }

        protected override AbstractMessage Process(SetTicketServiceChargeRequest request)
        {
            var ticket = this.ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
            // If the repository returns null, this throws a DomainException with a localized
            // "ticket does not exist" message.
            if (ticket == null)
            {
                throw new DomainException(Localize.Text(Msg.MSG_TICKET_DOES_NOT_EXIST));
            }

            // A tax id of 0 means no tax: Vat.Null is used and the repository is not queried.
            var chargeTax = request.ChargeTax.Id == 0 ? Vat.Null : this.vatRepository.FindById(request.ChargeTax.Id);
            // The percentage becomes a fraction: 10 gives 0.10m. The tax is copied in as its id
            // and rates, not as the Vat object.
            var charge = new AppliedServiceCharge(request.ChargePercentage / 100m, chargeTax.Id, chargeTax.VatRate, chargeTax.SurchargeRate, request.ApplyTo, request.IgnoreTicketDiscounts);
            ticket.ApplyServiceCharge(charge);

            // The audit reads AppliedServiceCharge back from the ticket, so it shows what the
            // ticket stored.
            this.audit.Register(Audit.Event(AuditEventType.Ticket_SetServiceCharge, request, ticket.GlobalId)
                .Text(Msg.MSG_TICKET_SET_SERVICE_CHARGE_SETTINGS, Audit.String(ticket), Audit.String(ticket.AppliedServiceCharge)));

            return new SetTicketTipResponse();
        }
    }
}

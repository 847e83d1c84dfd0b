/*
 * Handles a request to apply a named discount to a whole ticket, optionally authorized by another
 * user. The discount is loaded by id and passed to the ticket together with the sender's user id
 * and the optional authorizer id. The audit message depends on whether an authorizer was given:
 * only the authorized form names that user. Both forms show a cash discount as a currency amount
 * and a rate discount as a percentage.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Restaurant;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;
    using Msg = CALVILIO.POS.Common.Localization.Res.Msg;

    public class SetTicketNamedDiscountHandler : AutoCommitMessageHandler<SetTicketNamedDiscountRequest>
    {
        private readonly ITicketRepository repository;

        private readonly IAuditEventDAO auditory;

        private readonly INamedDiscountRepository discountRepository;

        private readonly IUserRepository userRepository;

        public SetTicketNamedDiscountHandler(
            ITicketRepository repository,
            IAuditEventDAO auditory,
            INamedDiscountRepository discountRepository,
            IUserRepository userRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.discountRepository = discountRepository;
            this.userRepository = userRepository;
        }

        protected override AbstractMessage Process(SetTicketNamedDiscountRequest request)
        {
            var ticket = this.repository.GetForModification(request.TicketId, request.Sender.PosId);
            var discount = this.discountRepository.FindById(request.DiscountId);
            // The authorizer is loaded only when an id was sent, and only to get the name for the
            // audit; the ticket itself receives the raw id.
            var authorizer = request.AuthorizerId.HasValue ? this.userRepository.FindById(request.AuthorizerId.Value) : null;
            // The sender must carry a user id, or .Value throws.
            ticket.SetNamedDiscount(discount, request.Sender.UserId.Value, request.AuthorizerId);

            // The authorizer is non-null only when AuthorizerId had a value, so the authorized
            // message is chosen exactly in that case.
            if (authorizer != null)
            {
                this.auditory.Register(
                    Audit.Event(AuditEventType.Ticket_SetTicketNamedDiscount, request, ticket.GlobalId)
                        .Text(
                            Msg.MSG_TICKET_AUTHORIZED_DISCOUNT_ESTABLISHED,
                            Audit.String(ticket),
                            discount.Name,
                            discount.Mode == DiscountMode.Cash
                                ? discount.RateOrCash.ToCurrencyAndSymbolString()
                                : string.Format("{0:F2} %", discount.RateOrCash * 100),
                            authorizer.Name));
            }
            else
            {
                // Without an authorizer, the message has the same discount name and amount but
                // omits the authorizer's name.
                this.auditory.Register(
                    Audit.Event(AuditEventType.Ticket_SetTicketNamedDiscount, request, ticket.GlobalId)
                        .Text(
                            Msg.MSG_TICKET_DISCOUNT_ESTABLISHED,
                            Audit.String(ticket),
                            discount.Name,
                            discount.Mode == DiscountMode.Cash
                                ? discount.RateOrCash.ToCurrencyAndSymbolString()
                                : string.Format("{0:F2} %", discount.RateOrCash * 100)));
            }
            
            return new SetTicketNamedDiscountResponse();
        }
    }
}

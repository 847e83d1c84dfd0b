/*
 * Handles a request to set or clear a user-chosen price list on a ticket. With an id, that list is
 * loaded and applied. Without one, the user's choice is cleared and the ticket is given two
 * fallbacks: the customer's price list, if a stored customer is attached, and the sale centre's
 * price list. Either way, an audit event names the resulting list.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;
    using Res = CALVILIO.POS.Common.Localization.Res;

    public class SetTicketPriceListHandler : AutoCommitMessageHandler<SetTicketPriceListRequest>
    {
        private readonly IPriceListRepository priceListRepository;
        private readonly ITicketRepository ticketRepository;
        private readonly IAuditEventDAO auditory;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly ICustomerRepository customerRepository;

        public SetTicketPriceListHandler(
            IPriceListRepository priceListRepository,
            ITicketRepository ticketRepository,
            IAuditEventDAO auditory,
            ISaleCenterRepository saleCenterRepository,
            ICustomerRepository customerRepository)
        {
            this.priceListRepository = priceListRepository;
            this.saleCenterRepository = saleCenterRepository;
            this.customerRepository = customerRepository;
            this.auditory = auditory;
            this.ticketRepository = ticketRepository;
        }

        protected override AbstractMessage Process(SetTicketPriceListRequest request)
        {
            var ticket = this.ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
            // A missing PriceListId means "remove the user's choice", not "leave it unchanged".
            if (request.PriceListId.HasValue)
            {
                var priceList = this.priceListRepository.FindById(request.PriceListId.Value);
                ticket.UseUserPriceList(priceList);

                this.auditory.Register(
                    Audit.Event(AuditEventType.Ticket_PriceList, request, ticket.GlobalId)
                        .Text(Res.Msg.MSG_TICKET_PRICE_LIST_CHANGED, Audit.String(priceList)));
            }
            else
            {
                var saleCenter = this.saleCenterRepository.FindById(ticket.SaleCenterId);
                // The customer is reloaded from the repository only when the ticket has one with a
                // positive id; otherwise no customer price list is used.
                var filteredCustomer = ticket.Customer != null && ticket.Customer.Id > 0 ? this.customerRepository.FindById(ticket.Customer.Id) : null;
                // Maybe.Empty stands for "no customer list", so the clearing call can fall back to
                // the sale centre's list.
                var customerPriceList = filteredCustomer != null ? filteredCustomer.PriceList : CALVILIO.POS.Common.Maybe<CALVILIO.POS.Domain.Restaurant.PriceList>.Empty;
                // The customer's list and the sale centre's list are both handed over; which one
                // wins is decided by the ticket.
                ticket.ClearUserPriceList(customerPriceList, saleCenter.PriceList);

                this.auditory.Register(
                    Audit.Event(AuditEventType.Ticket_PriceList, request, ticket.GlobalId)
                        .Text(Res.Msg.MSG_TICKET_PRICE_LIST_REMOVED, Audit.String(ticket.PriceList)));
            }

            return new SetTicketPriceListResponse();
        }
    }
}

/*
 * Sets or clears the buyer customer of a ticket and keeps the ticket's draft sales order and draft
 * delivery note in step. Process loads the ticket for modification and treats a customer id of 0
 * as removal; otherwise it loads the stored customer and maps the incoming DTO to a BuyerCustomer.
 * The ticket receives the buyer, the customer's price list if there is a customer, and the price
 * list of the ticket's sale center. Any draft found for the ticket then takes the customer's
 * address as its delivery address, and an audit entry records whether a customer was assigned or
 * removed.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class SetBuyerCustomerHandler : AutoCommitMessageHandler<SetBuyerCustomerRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly ICustomerRepository customerRepository;
        private readonly IMapper<BuyerCustomerDTO, BuyerCustomer> mapper;
        private readonly IAuditEventDAO auditory;
        private readonly ISalesOrderDraftRepository salesOrderDraftRepository;
        private readonly IDeliveryNoteDraftRepository deliveryNoteDraftRepository;

        public SetBuyerCustomerHandler(
            ITicketRepository ticketRepository,
            IMapper<BuyerCustomerDTO, BuyerCustomer> mapper,
            IAuditEventDAO auditory,
            ICustomerRepository customerRepository,
            ISaleCenterRepository saleCenterRepository,
            ISalesOrderDraftRepository salesOrderDraftRepository,
            IDeliveryNoteDraftRepository deliveryNoteDraftRepository)
        {
            this.ticketRepository = ticketRepository;
            this.customerRepository = customerRepository;
            this.saleCenterRepository = saleCenterRepository;
            this.salesOrderDraftRepository = salesOrderDraftRepository;
            this.deliveryNoteDraftRepository = deliveryNoteDraftRepository;
            this.mapper = mapper;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SetBuyerCustomerRequest request)
        {
            var ticket = this.ticketRepository.GetForModification(request.TicketId, requesterPosId: request.Sender.PosId);
            // Id 0 means remove: customer and buyerCustomer are both null, and neither the
            // repository lookup nor the mapping runs.
            var customer = request.Customer.Id == 0 ? null : customerRepository.FindById(request.Customer.Id);            
            var buyerCustomer = request.Customer.Id == 0 ? null : this.mapper.Map(request.Customer);
            // The sale center comes from the ticket's own location, not from the request.
            var saleCenter = saleCenterRepository.FindById(ticket.Location.SaleCenterId);
            var salesOrderDraft = salesOrderDraftRepository.FindByTicketId(request.TicketId);
            var deliveryNoteDraft = deliveryNoteDraftRepository.FindByTicketId(request.TicketId);

            // With no customer, Maybe<PriceList>.Empty is passed in place of a customer price
            // list. The sale center's list is passed in both cases.
            ticket.SetBuyerCustomer(buyerCustomer, customer != null ? (Maybe<PriceList>)customer.PriceList : Maybe<PriceList>.Empty, saleCenter.PriceList);

            if (salesOrderDraft != null) // Ver si esta seteado el pedido
            {
                // On removal the draft's delivery address is reset to a new, blank Address, so the
                // previous customer's address does not remain.
                salesOrderDraft.SetDeliveryAddress(customer == null ? new Address() : customer.Address);
            }
            if (deliveryNoteDraft != null) // Ver si esta seteada la nota de entrega
            {
                deliveryNoteDraft.SetDeliveryAddress(customer == null ? new Address() : customer.Address);
            }
            
            
            // The message choice follows buyerCustomer. For id 0, the removal text names only the
            // ticket; otherwise the assignment text also names the buyer.
            if (buyerCustomer == null)
            {
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetCustomer, request, ticket.GlobalId).
                    Text(Res.Msg.MSG_CUSTOMER_REMOVED_FROM_TICKET, Audit.String(ticket)));
            }
            else
            {
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetCustomer, request, ticket.GlobalId).
                    Text(Res.Msg.MSG_CUSTOMER_ASSIGNED_TO_TICKET, Audit.String(ticket), Audit.String(buyerCustomer)));
            }

            return new SetBuyerCustomerResponse();
        }
    }
}

/*
 * Reassigns the customer of an existing sales order and audits the change. The order is loaded by
 * its id, and the stored customer by the id inside the request's customer DTO. The DTO is mapped
 * to the buyer data the order keeps.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class ChangeSaleOrderCustomerHandler
        : AutoCommitMessageHandler<ChangeSalesOrderCustomerRequest>
    {
        private readonly ISalesOrderRepository orderRepository;
        private readonly ICustomerRepository customerRepository;
        private readonly IMapper<BuyerCustomerDTO, BuyerCustomer> mapper;
        private readonly IAuditEventDAO auditory;

        public ChangeSaleOrderCustomerHandler(
            ISalesOrderRepository orderRepository,
            ICustomerRepository customerRepository,
            IAuditEventDAO auditory,
            IMapper<BuyerCustomerDTO, BuyerCustomer> mapper)
        {
            this.orderRepository = orderRepository;
            this.customerRepository = customerRepository;
            this.auditory = auditory;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(ChangeSalesOrderCustomerRequest request)
        {
            var order = this.orderRepository.GetById(request.SalesOrderId);
            var customer = this.customerRepository.FindById(request.Customer.Id);
            var buyer = this.mapper.Map(request.Customer);

            // Passes the customer's price list wrapped as a maybe value, together with the
            // ticket's current price list. ChangeCustomer thus sees both the customer's list,
            // which may be absent, and the one currently in force.
            order.ChangeCustomer(buyer, customer.PriceList.ToMaybe(), order.Ticket.PriceList);

            // Runs after the change, so Audit.String and Audit.Details read the order's new
            // customer. The event is keyed by the ticket's global id.
            this.auditory.Register(
                Services.Audit.Event(Bus.Security.DTOs.AuditEventType.SaleOrder_ChangeCustomer, request, order.Ticket.GlobalId)
                    .Text(Res.Msg.MSG_SALE_ORDER_CUSTOMER_CHANGED, Audit.String(order), Audit.String(order.Customer))
                    .Details(Audit.Details(order.Customer))
            );

            return new ChangeSalesOrderCustomerResponse();
        }
    }
}

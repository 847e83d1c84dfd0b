/*
 * Returns the details of a placed delivery or take-away order, found through the global id of its
 * ticket. The ticket is read first, then the sales order linked to the ticket's id, then the
 * customer record by the order's customer id. The response combines fields from the order, the
 * mapped delivery address, and the email and telephone from the customer record.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.SmartMenu
{
    public class GetPlacedOrderDetailsHandler : AutoCommitMessageHandler<GetPlacedOrderDetailsRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly ISalesOrderRepository orderRepository;
        /// <summary>
        /// Converts the order's domain Address into the AddressDTO sent in the response.
        /// </summary>
        private readonly IMapper<Address, AddressDTO> addressMapper;
        private readonly ICustomerRepository customerRepository;

        public GetPlacedOrderDetailsHandler(ISalesOrderRepository orderRepository, ITicketRepository ticketRepository,
                                            IMapper<Address, AddressDTO> addressMapper,
                                            ICustomerRepository customerRepository)
        {
            this.orderRepository = orderRepository;
            this.ticketRepository = ticketRepository;
            this.addressMapper = addressMapper;
            this.customerRepository = customerRepository;
        }

        /// <summary>
        /// The order type check runs only after all three lookups. An order of any other type still
        /// goes through the ticket, order and customer reads before the Ensure fails with its
        /// message.
        /// </summary>
        protected override  AbstractMessage Process(GetPlacedOrderDetailsRequest request)
        {
            var ticket = this.ticketRepository.GetForReadOnly(request.TicketGlobalId);
            var order = this.orderRepository.GetByTicketId(ticket.Id);
            var customer = this.customerRepository.FindById(order.Customer.Id);

            Check.Ensure(order.Type.IsIn(SalesOrderType.Delivery, SalesOrderType.TakeAway), "Sólo se puede obtener detalles de pedidos de tipo delivery o takeaway");
            // CustomerName is the fiscal name stored on the order, while email and phone come from
            // the customer loaded from the repository. DeliveryDate is read through .Value, so the
            // order must carry a delivery date. Paid is true only when PendingAmount is exactly
            // zero; for example, 0.01 pending gives false.
            return new GetPlacedOrderDetailsResponse
                   {
                       Type = order.Type,
                       CreationDate =  order.Date,
                       Address = this.addressMapper.Map(order.DeliveryAddress),
                       CustomerName = order.Customer.FiscalName,
                       CustomerEmail = customer.Email,
                       CustomerPhone = customer.Telephone,
                       DeliveryDate = order.DeliveryDate.Value,
                       NetAmount = order.Amount.Net,
                       Number = order.SerialNumber.Number,
                       Serie = order.SerialNumber.SerieName,
                       Paid = order.PendingAmount == decimal.Zero,
                   };
        }
    }
}

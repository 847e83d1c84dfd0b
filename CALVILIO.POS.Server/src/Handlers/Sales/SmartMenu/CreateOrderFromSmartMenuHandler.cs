/*
 * Turns a SmartMenu order request into a POS ticket plus a sales order, and replies with the
 * GlobalId of the ticket that ends up holding the order. Process asks the ticket service for a
 * ticket, copies that ticket's opener user and POS into the request's Sender, then builds order
 * parameters from the request and ticket and hands them to the sales order service. The ticket id
 * sent back starts as the new ticket's GlobalId. A SalesOrderReopenedEvent delivered through On
 * during processing replaces it with the reopened draft's ticket id.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.SmartMenu;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using Address = CALVILIO.POS.Common.Restaurant.Address;

namespace CALVILIO.POS.Server.Handlers.Sales.SmartMenu;

public class CreateOrderFromSmartMenuHandler : AutoCommitMessageHandler<CreateOrderFromSmartMenuRequest>
{
    private readonly ISmartMenuOrderTicketService ticketService;
    private readonly ISalesOrderService orderService;
    private readonly ICreateDocumentParamsFactory paramsFactory;
    /// <summary>
    /// Used only when the request carries no street, to turn the stored customer address into the
    /// DTO placed on the order.
    /// </summary>
    private readonly IMapper<Address, AddressDTO> addressMaper;
    private readonly ICustomerRepository customerRepository;

    public CreateOrderFromSmartMenuHandler(
        ISmartMenuOrderTicketService ticketService,
        ISalesOrderService orderService,
        ICreateDocumentParamsFactory paramsFactory,
        IMapper<Address, AddressDTO> addressMaper,
        ICustomerRepository customerRepository)
    {
        this.ticketService = ticketService;
        this.orderService = orderService;
        this.paramsFactory = paramsFactory;
        this.addressMaper = addressMaper;
        this.customerRepository = customerRepository;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(CreateOrderFromSmartMenuRequest request)
    {
        // The ticket is built first because the sender data, the customer check and the order
        // itself all read from it.
        Ticket ticket = ticketService.CreateTicket(request.Order, request.Sender);

        // Sender is changed in place, so the later orderService.Create call is made in the name of
        // the ticket's opener user and POS rather than the identity the request arrived with.
        UpdateSender(request, ticket);

        Guid ticketId = ticket.GlobalId;

        // The lambda captures ticketId, so an assignment inside it changes the value read when the
        // response is built.
        On<SalesOrderReopenedEvent>(x =>
        {
            ticketId = x.DraftOrder.Ticket.GlobalId;
        });

        CreateSalesOrder(request, ticket);

        return new CreateOrderFromSmartMenuResponse()
        {
            FinalTicketId = ticketId.ToString()
        };
    }

    private void UpdateSender(CreateOrderFromSmartMenuRequest request, Ticket ticket)
    {
        request.Sender.UserId = ticket.OpenerUser.Id;
        request.Sender.UserName = ticket.OpenerUser.Name;
        request.Sender.PosId = ticket.OpenerPos.Id;
        request.Sender.PosName = ticket.OpenerPos.Name;
    }

    private void CreateSalesOrder(CreateOrderFromSmartMenuRequest request, Ticket ticket)
    {
        // Precondition: the ticket must carry a customer with a positive Id; a null customer or an
        // Id of 0 stops here, before any parameters are built or an order is created.
        Check.Require(ticket.Customer != null && ticket.Customer.Id > 0,
            "Para crear un pedido el cliente debe existir");

        // ToSalesOrderType runs while these parameters are built, so an unmapped SmartMenu order
        // type throws before orderService.Create is reached.
        CreateSalesOrderParams orderParams = paramsFactory.SalesOrderParamsFromSmartMenu(new SalesOrderParamsFromSmartMenuDTO
        {
            DeliveryAddress = GetDeliveryAddress(ticket.Customer, request.Order.DeliveryAddress),
            DeliveryDate = request.Order.DeliveryDate,
            Notes = request.Order.Notes,
            PaidAmount = request.PaidAmount,
            TipAmount = request.TipAmount,
            UPayTransactionData = request.UPayTransactionData,
            AdyenTransactionData = request.AdyenTransactionData,
            Type = ToSalesOrderType(request.Order.Type)
        });

        orderService.Create(request.Sender, ticket.Id, orderParams);
    }

    private AddressDTO GetDeliveryAddress(BuyerCustomer buyerCustomer, AddressDTO currentDeliveryAddress)
    {
        // A request address with a non-empty Street is used unchanged; with a null or "" Street,
        // the customer is loaded by the buyer's Id and its stored address is mapped instead.
        if (!string.IsNullOrEmpty(currentDeliveryAddress.Street))
        {
            return currentDeliveryAddress;
        }

        Customer customer = customerRepository.FindById(buyerCustomer.Id);
        return addressMaper.Map(customer.Address);
    }

    /// <summary>
    /// Maps TakeAway, Delivery and Table one to one; any other value throws ArgumentException.
    /// </summary>
    private SalesOrderType ToSalesOrderType(SmartMenuOrderType type) => type switch
    {
        SmartMenuOrderType.TakeAway => SalesOrderType.TakeAway,
        SmartMenuOrderType.Delivery => SalesOrderType.Delivery,
        SmartMenuOrderType.Table => SalesOrderType.Table,
        _ => throw new ArgumentException("No se puede convertir el tipo de pedido de SmartMenu a un tipo de pedido de Ágora")
    };
}

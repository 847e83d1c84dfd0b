/*
 * Starts a take-out order for a buyer customer. Process loads the sender's POS and user and opens
 * a new ticket at the requested location with the buyer and the applicable price lists. The ticket
 * is claimed for the user before a take-out sales order draft is built on it. The draft is
 * numbered from the POS sales order serie and persisted through the draft repository's Save. An
 * audit event is registered, and the mapped ticket is returned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class StartTakeOutOrderHandler : AutoCommitMessageHandler<StartTakeOutOrderRequest>
{
  private readonly IPosRepository posRepository;
  private readonly IUserRepository userRepository;
  private readonly IMapper<Ticket, TicketDTO> mapper;
  private readonly IMapper<AddressDTO, POS.Common.Restaurant.Address> addressMapper;
  private readonly ISalesOrderDraftRepository salesOrderDraftRepository;
  private readonly IAuditEventDAO audit;
  private readonly ITicketRepository ticketRepository;
  private readonly IMapper<BuyerCustomerDTO, Domain.Restaurant.BuyerCustomer> customerMapper;
  private readonly ICustomerRepository customerRepository;
  private readonly ISaleCenterRepository saleCenterRepository;

  public StartTakeOutOrderHandler(IPosRepository posRepository,
    IUserRepository userRepository,
    IMapper<Ticket, TicketDTO> mapper,
    IMapper<AddressDTO, POS.Common.Restaurant.Address> addressMapper,
    ISalesOrderDraftRepository salesOrderDraftRepository,
    IAuditEventDAO audit,
    ITicketRepository ticketRepository,
    IMapper<BuyerCustomerDTO, Domain.Restaurant.BuyerCustomer> customerMapper,
    ICustomerRepository customerRepository,
    ISaleCenterRepository saleCenterRepository)
  {
    this.posRepository = posRepository;
    this.userRepository = userRepository;
    this.mapper = mapper;
    this.addressMapper = addressMapper;
    this.salesOrderDraftRepository = salesOrderDraftRepository;
    this.audit = audit;
    this.ticketRepository = ticketRepository;
    this.customerMapper = customerMapper;
    this.customerRepository = customerRepository;
    this.saleCenterRepository = saleCenterRepository;
  }

  /// <summary>
  /// Opens a ticket for the buyer customer and a take-out sales order draft for it, numbered in the
  /// sender's sales order serie.
  /// </summary>
  protected override AbstractMessage Process(StartTakeOutOrderRequest request)
  {
    // PosId and UserId are nullable; Value throws InvalidOperationException when the sender lacks
    // either.
    var pos = posRepository.FindById(request.Sender.PosId.Value);
    var user = userRepository.FindById(request.Sender.UserId.Value);
    var ticket = Create(pos, user, request);
    // The ticket is claimed by the requesting user before the draft is attached to it.
    ticket.ClaimedBy(user);

    // The serial number comes from the point-of-sale serie provider, with user.IsTrainee choosing
    // which sales order serie is used. The request's delivery address is mapped to the domain
    // Address, and salesOrderDraftRepository.Save is passed as the delegate the draft is stored
    // through.
    SalesOrderDraft.CreateTakeOutOrderDraft(new CreateTakeOutOrderDraftParams(request.Params.Type,
        pos.GetSerieProvider(SerieOrigin.PointOfSale).GetSalesOrderSerie(user.IsTrainee).GenerateSerialNumber(),
        ticket, request.Params.DeliveryDate, addressMapper.Map(request.Params.DeliveryAddress), salesOrderDraftRepository.Save));

    // The audit text embeds the new ticket, so it is registered after the ticket and draft exist.
    audit.Register(Audit.Event(AuditEventType.SalesOrder_TakeOutStarted, request).Text(Res.Msg.MSG_TAKE_OUT_ORDER_STARTED, Audit.String(ticket)));

    return new StartTakeOutOrderResponse { Ticket = mapper.Map(ticket) };
  }

  /// <summary>
  /// The ticket location is copied field by field from the request, and the new ticket gets the
  /// buyer customer with customer discounts applied.
  /// </summary>
  private Ticket Create(Domain.Restaurant.PosBase pos, Domain.Restaurant.User user, StartTakeOutOrderRequest request)
  {
    TicketLocation location = new TicketLocation(request.Location.SaleCenterId, request.Location.SaleCenterName, request.Location.SaleLocationName, request.Location.AskForTableCompanions, request.Location.AskForFriendlyName,
        request.Location.StartTakeOutOrderOnOpenTicket);

    // The stored customer and the buyer DTO share the same Id: the entity supplies only its price
    // list, while the buyer data comes from mapping the DTO.
    Domain.Restaurant.Customer customer = customerRepository.FindById(request.Params.Customer.Id);
    Domain.Restaurant.BuyerCustomer buyerCustomer = customerMapper.Map(request.Params.Customer);
    // The sale center's price list is passed alongside the customer's so the ticket receives both.
    Domain.Restaurant.SaleCenter saleCenter = saleCenterRepository.FindById(location.SaleCenterId);

    // The ticket is created empty at the location for this user and POS, and the buyer is set on
    // it afterwards.
    Ticket ticket = ticketRepository.CreateNewTicket(location, user, pos);
    ticket.SetBuyerCustomer(buyerCustomer, customer.PriceList, saleCenter.PriceList, applyCustomerDiscounts: true);

    return ticket;
  }
}

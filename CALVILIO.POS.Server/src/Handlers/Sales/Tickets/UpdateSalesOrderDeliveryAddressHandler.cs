/*
 * Changes a sales order's delivery address and carries the same change into the stored customer's
 * address data, then records an audit entry. Process loads the order by id and the customer
 * through the order's customer id, maps the request address to a domain address and passes the
 * order's old and new addresses, with any coordinates from the request, to the customer. Only
 * after that is the order's address replaced and the customer marked as changed.
 */
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using AddressDTO = CALVILIO.POS.Bus.Sales.Tickets.DTOs.AddressDTO;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class UpdateSalesOrderDeliveryAddressHandler : AutoCommitMessageHandler<UpdateSalesOrderDeliveryAddressRequest>
{
  private readonly ISalesOrderRepository salesOrderRepository;
  private readonly ICustomerRepository customerRepository;
  /// <summary>
  /// Maps the bus AddressDTO from the ticket DTOs, aliased above, to the domain address type.
  /// </summary>
  private readonly IMapper<AddressDTO, POS.Common.Restaurant.Address> addressMapper;
  /// <summary>
  /// Used only as an argument to Customer.UpdateAddress; the handler does not read it.
  /// </summary>
  private readonly IAddressLocationCache locationCache;
  private readonly IAuditEventDAO audit;

  public UpdateSalesOrderDeliveryAddressHandler(ISalesOrderRepository salesOrderRepository, ICustomerRepository customerRepository, IMapper<AddressDTO, POS.Common.Restaurant.Address> addressMapper, IAddressLocationCache locationCache, IAuditEventDAO audit)
  {
    this.salesOrderRepository = salesOrderRepository;
    this.customerRepository = customerRepository;
    this.addressMapper = addressMapper;
    this.locationCache = locationCache;
    this.audit = audit;
  }

  protected override Bus.Common.Messages.AbstractMessage Process(UpdateSalesOrderDeliveryAddressRequest request)
  {
    Domain.Ordering.SalesOrder salesOrder = salesOrderRepository.GetById(request.OrderId);
    // The customer comes from the order's own customer id, not from anything in the request.
    Customer customer = customerRepository.FindById(salesOrder.Customer.Id);

    // The one mapped instance is passed both to UpdateAddress and to SetDeliveryAddress, so the
    // customer and the order are given the same address.
    POS.Common.Restaurant.Address updatedAddress = addressMapper.Map(request.UpdatedDeliveryAddress);

    // The customer address is updated against the order's old delivery address, so this must run
    // before SetDeliveryAddress replaces it.
    customer.UpdateAddress(locationCache, salesOrder.DeliveryAddress, updatedAddress, request.Location.ToMaybe().Convert(x => new POS.Common.Restaurant.AddressLocation(x.Latitude, x.Longitude)));
    salesOrder.SetDeliveryAddress(updatedAddress);
    
    // Marks the customer as modified so the address change is persisted with the commit.
    customer.Changed();

    // The audit reads the delivery address after it has been set, so it records the new address.
    audit.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.SalesOrder_UpdateDeliveryAddress, request, salesOrder.Ticket.GlobalId)
      .Text(Msg.MSG_SALES_ORDER_DELIVERY_ADDRRESS_UPDATED, Audit.String(salesOrder), Audit.String(salesOrder.DeliveryAddress), Audit.String(request.Location)));

    // The response carries no data; the caller gets it only when every step above has finished
    // without throwing.
    return new UpdateSalesOrderDeliveryAddressResponse();
  }
}

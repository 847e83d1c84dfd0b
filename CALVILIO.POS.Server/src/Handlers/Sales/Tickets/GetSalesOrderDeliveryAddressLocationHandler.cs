/*
 * Returns the delivery address of a sales order together with its map coordinates. Process loads
 * the order by id and looks up the coordinates of its delivery address in the address location
 * cache. The address is mapped to a DTO, and the location is copied into an AddressLocationDTO.
 * The response leaves Location null when the cache gives no value.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Common.Restaurant;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Services;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;

    public class GetSalesOrderDeliveryAddressLocationHandler : AutoCommitMessageHandler<GetSalesOrderDeliveryAddressLocationRequest>
    {
        private readonly ISalesOrderRepository orderRepository;
        private readonly IAddressLocationCache addressLocationCache;
        private readonly IMapper<Address, AddressDTO> addressMapper;

        public GetSalesOrderDeliveryAddressLocationHandler(
            ISalesOrderRepository orderRepository,
            IAddressLocationCache addressLocationCache,
            IMapper<Address, AddressDTO> addressMapper)
        {
            this.orderRepository = orderRepository;
            this.addressLocationCache = addressLocationCache;
            this.addressMapper = addressMapper;
        }

        protected override AbstractMessage Process(GetSalesOrderDeliveryAddressLocationRequest request)
        {
            var order = this.orderRepository.GetById(request.OrderId);
            // The lookup goes through the cache rather than the order, so the order itself carries
            // no coordinates.
            var addressLocation = this.addressLocationCache.GetLocation(order.DeliveryAddress);

            return new GetSalesOrderDeliveryAddressLocationResponse
                       {
                           DeliveryAddress = this.addressMapper.Map(order.DeliveryAddress),
                           Location = addressLocation.Convert(
                               x =>
                               new AddressLocationDTO
                                   {
                                       Latitude = x.Latitude,
                                       Longitude = x.Longitude
                                   }).GetValueOr(null)
                       };
        }
    }
}

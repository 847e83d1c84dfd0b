/*
 * Removes one delivery address from a customer. It maps the request's address to a domain Address,
 * asks the customer to remove it with help from the location cache, and flags the customer as
 * changed only when a removal happened. An audit event naming the address and customer is recorded
 * in every case.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class RemoveDeliveryAddressesHandler : AutoCommitMessageHandler<RemoveDeliveryAddressRequest>
    {
        private readonly ICustomerRepository customerRepository;
        private readonly IMapper<AddressDTO, Address> addressMapper;
        private readonly IAuditEventDAO auditory;
        private readonly IAddressLocationCache locationCache;

        public RemoveDeliveryAddressesHandler(ICustomerRepository customerRepository, IMapper<AddressDTO, Address> addressMapper, IAuditEventDAO auditory, IAddressLocationCache locationCache)
        {
            this.customerRepository = customerRepository;
            this.addressMapper = addressMapper;
            this.auditory = auditory;
            this.locationCache = locationCache;
        }

        protected override AbstractMessage Process(RemoveDeliveryAddressRequest request)
        {
            var customer = customerRepository.FindById(request.CustomerId);
            // The mapped Address is the value the customer compares against its delivery
            // addresses.
            var address = addressMapper.Map(request.Address);
            // RemoveDeliveryAddress reports whether anything was removed. When it returns false,
            // for example when no stored address matches, Changed is not called.
            if (customer.RemoveDeliveryAddress(locationCache, address))
            {
                customer.Changed();
            }

            // The audit entry is written even when nothing was removed, so a request for an
            // unknown address still leaves a removal record.
            auditory.Register(
                Audit.Event(AuditEventType.DeliveryAddress_Remove, request)
                    .Text(Res.Msg.MSG_DELIVERY_ADDRESS_REMOVED,  Audit.String(address)).Details(Audit.Details(customer)));


            return new RemoveDeliveryAddressResponse();
        }
    }
}

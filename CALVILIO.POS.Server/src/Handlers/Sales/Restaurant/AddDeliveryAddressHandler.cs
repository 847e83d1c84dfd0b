/*
 * Adds a delivery address to an existing customer and records an audit entry. Process loads the
 * customer by id and maps the incoming AddressDTO to a domain Address. It asks the customer to add
 * the address, passing the address location cache and no known location. It flags the customer as
 * changed only when that call returns true, then audits and returns an empty response.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Bus.Security.DTOs.AuditEventType;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class AddDeliveryAddressHandler : AutoCommitMessageHandler<AddDeliveryAddressRequest>
    {
        private readonly ICustomerRepository customerRepository;
        private readonly IMapper<AddressDTO, Address> addressMapper;
        private readonly IAuditEventDAO auditory;
        private readonly IAddressLocationCache locationCache;

        public AddDeliveryAddressHandler(ICustomerRepository customerRepository, IMapper<AddressDTO, Address> addressMapper, IAuditEventDAO auditory,
            IAddressLocationCache locationCache)
        {
            this.customerRepository = customerRepository;
            this.addressMapper = addressMapper;
            this.auditory = auditory;
            this.locationCache = locationCache;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(AddDeliveryAddressRequest request)
        {
            var customer = customerRepository.FindById(request.CustomerId);
            var address = addressMapper.Map(request.Address);

            // The bool result controls whether Changed() runs, so a false result leaves the
            // customer unflagged. Maybe<AddressLocation>.Empty supplies no location, leaving only
            // the cache for the call to use.
            if (customer.AddDeliveryAddress(locationCache, address, Maybe<AddressLocation>.Empty))
            {
                customer.Changed();
            }

            // The audit entry is registered whether or not the address was actually added. It
            // carries the mapped address as text and the customer as details.
            auditory.Register(Audit.Event(Custom_Save, request)
                .Text(Res.Msg.MSG_DELIVERY_ADDRESS_ADDED, Audit.String(address))
                .Details(Audit.Details(customer))
            );

            return new AddDeliveryAddressResponse();
        }
    }
}

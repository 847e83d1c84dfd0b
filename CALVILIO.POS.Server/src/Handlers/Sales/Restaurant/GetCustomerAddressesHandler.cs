/*
 * Returns a customer's addresses in two parts: the billing address taken from customer.Address,
 * and the delivery addresses. Both parts go through the same address mapper.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetCustomerAddressesHandler : AutoCommitMessageHandler<GetCustomerAddressesRequest>
	{
		private readonly ICustomerRepository customerRepository;
		private readonly IMapper<Address, AddressDTO> addressMapper;

		public GetCustomerAddressesHandler(ICustomerRepository customerRepository,
			IMapper<Address, AddressDTO> addressMapper)
		{
			this.customerRepository = customerRepository;
			this.addressMapper = addressMapper;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetCustomerAddressesRequest request)
		{
			Customer customer = customerRepository.FindById(request.CustomerId);
			return new GetCustomerAddressesResponse
			{
				Addresses = new Bus.Sales.Restaurant.DTOs.CustomerAddressesDTO
				{
					BillingAddress = addressMapper.Map(customer.Address),
					DeliveryAddresses = customer.DeliveryAddresses.Select(addressMapper.Map).ToArray()
				}
			};
		}
	}
}

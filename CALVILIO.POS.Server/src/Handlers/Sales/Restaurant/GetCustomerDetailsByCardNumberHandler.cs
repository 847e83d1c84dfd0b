/*
 * Finds a customer by card number and returns the customer's details DTO.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetCustomerDetailsByCardNumberHandler : AutoCommitMessageHandler<GetCustomerDetailsByCardNumberRequest>
	{
		private readonly ICustomerRepository repository;
		private readonly IMapper<Customer, CustomerDetailsDTO> mapper;

		public GetCustomerDetailsByCardNumberHandler(ICustomerRepository repository, IMapper<Customer, CustomerDetailsDTO> mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetCustomerDetailsByCardNumberRequest request)
		{
			Customer customer = repository.FindByCardNumber(request.CardNumber);

			return new GetCustomerDetailsByCardNumberResponse
			{
				Customer = customer != null ? mapper.Map(customer) : new CustomerDetailsDTO()
			};
		}
	}
}

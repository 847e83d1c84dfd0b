/*
 * Looks up a customer by id and returns it mapped to a buyer-customer DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetBuyerCustomerByIdHandler : AutoCommitMessageHandler<GetBuyerCustomerByIdRequest>
	{
		private readonly IMapper<Customer, BuyerCustomerDTO> mapper;
		private readonly ICustomerRepository repository;

		public GetBuyerCustomerByIdHandler(IMapper<Customer, BuyerCustomerDTO> mapper, ICustomerRepository repository)
		{
			this.mapper = mapper;
			this.repository = repository;
		}

		protected override AbstractMessage Process(GetBuyerCustomerByIdRequest request)
		{
			// The customer goes straight to the mapper. There is no empty-DTO fallback here like
			// the one the customer-details handlers use for a missing customer.
			Customer customer = repository.FindById(request.Id);
			return new GetBuyerCustomerByIdResponse
			{
				Customer = mapper.Map(customer)
			};
		}
	}
}

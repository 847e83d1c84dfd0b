/*
 * Finds a customer by id and returns the customer's details DTO, using the same empty-DTO fallback
 * as the card-number lookup.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetCustomerDetailsByIdHandler : AutoCommitMessageHandler<GetCustomerDetailsByIdRequest>
	{
		private readonly ICustomerRepository repository;
		private readonly IMapper<Customer, CustomerDetailsDTO> mapper;

		public GetCustomerDetailsByIdHandler(ICustomerRepository repository, IMapper<Customer, CustomerDetailsDTO> mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetCustomerDetailsByIdRequest request)
		{
			Customer customer = repository.FindById(request.CustomerId);

			return new GetCustomerDetailsByIdResponse
			{
				Customer = customer != null ? mapper.Map(customer) : new CustomerDetailsDTO()
			};
		}
	}
}

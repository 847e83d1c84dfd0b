/*
 * Looks up a customer by phone number and returns it as an editable DTO.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetCustomersByPhoneHandler : AutoCommitMessageHandler<GetCustomerByPhoneRequest>
	{
		private readonly ICustomerRepository repository;
		private readonly IMapper<Customer, CustomerForEditionDTO> mapper;

		public GetCustomersByPhoneHandler(ICustomerRepository repository, IMapper<Customer, CustomerForEditionDTO> mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetCustomerByPhoneRequest request)
		{
			// When FindByPhone returns null, a new blank Customer is mapped instead, so the
			// response always carries a mapped customer, blank when no number matches.
			CustomerForEditionDTO customer = mapper.Map(repository.FindByPhone(request.Phone) ?? new Customer());

			return new GetCustomerByPhoneResponse
			{
				Customer = customer
			};
		}
	}
}

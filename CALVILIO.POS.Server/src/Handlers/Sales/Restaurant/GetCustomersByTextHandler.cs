/*
 * Searches customers by text criteria, narrowed by POS id, a maximum result count and a customer
 * type filter, all passed to the repository, and returns them as list DTOs.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetCustomersByTextHandler : AutoCommitMessageHandler<GetCustomersByTextRequest>
	{
		private readonly ICustomerRepository repository;
		private readonly IMapper<Customer, CustomerInListDTO> mapper;

		public GetCustomersByTextHandler(ICustomerRepository repository, IMapper<Customer, CustomerInListDTO> mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetCustomersByTextRequest request)
		{
			// Select is lazy: mapping runs only when ToArray executes below, once for each
			// customer found.
			var customerInListData = repository
				.FindByText(request.Criteria, request.PosId, request.MaxResults, request.FilterByCustomerTypeId)
				.Select(x => mapper.Map(x));

			return new GetCustomersByTextResponse
			{
				Customers = customerInListData.ToArray()
			};
		}
	}
}

/*
 * Returns every customer type as list DTOs. It reads all entities from the repository and maps
 * each one before placing the array in the response.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CustomerTypes
{
    public class GetAllCustomerTypesHandler : AutoCommitMessageHandler<GetAllCustomerTypesRequest>
	{
        private readonly ICustomerTypeRepository repository;
        private readonly IMapper<Domain.Restaurant.CustomerType, Bus.SystemManagement.DTOs.CustomerTypeInListDTO> mapper;

        public GetAllCustomerTypesHandler(ICustomerTypeRepository repository,
            IMapper<Domain.Restaurant.CustomerType, Bus.SystemManagement.DTOs.CustomerTypeInListDTO> mapper)
		{
			this.repository = repository;
		    this.mapper = mapper;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetAllCustomerTypesRequest request)
		{
			var response = new GetAllCustomerTypesResponse();
			// ToArray materializes the projection here, so every mapping runs while the handler
			// executes rather than lazily when the response is later read.
			response.All = repository.FindAll().Select(x=> mapper.Map(x)).ToArray();
			return response;
		}
    }
}

/*
 * Loads one customer type by the requested id and returns it mapped into the edit DTO, so a client
 * can fill an edit form. It only reads and writes nothing back.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CustomerTypes
{
    public class EditCustomerTypeHandler : AutoCommitMessageHandler<EditCustomerTypeRequest>
	{
        private readonly ICustomerTypeRepository repository;
        private readonly IMapper<Domain.Restaurant.CustomerType, Bus.SystemManagement.DTOs.CustomerTypeForEditionDTO> mapper;

        public EditCustomerTypeHandler(ICustomerTypeRepository repository,
            IMapper<Domain.Restaurant.CustomerType, Bus.SystemManagement.DTOs.CustomerTypeForEditionDTO> mapper)
		{
            this.repository = repository;
            this.mapper = mapper;
        }

		/// <summary>
		/// This overrides the Process hook of the base handler rather than Handle.
		/// SaveCustomerTypeHandler, by contrast, overrides Handle and opens its own transaction.
		/// </summary>
		protected override Bus.Common.Messages.AbstractMessage Process(EditCustomerTypeRequest request)
		{
			var response = new EditCustomerTypeResponse();
            var customerType = repository.FindById(request.Id);
            response.Data = mapper.Map(customerType);
			return response;
		}
	}
}

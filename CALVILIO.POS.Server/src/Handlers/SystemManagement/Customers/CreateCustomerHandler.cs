/*
 * Builds a blank customer for the create form. It maps a new, unsaved Customer to the edit DTO and
 * presets the document id type to CIF before returning it. No repository is used here.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Customers
{
	public class CreateCustomerHandler : AbstractMessageHandler<CreateCustomerRequest>
	{
        private readonly IMapper<Customer, Bus.SystemManagement.DTOs.CustomerForEditionDTO> mapper;

        public CreateCustomerHandler(IMapper<Customer, Bus.SystemManagement.DTOs.CustomerForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override Bus.Common.Messages.AbstractMessage Handle(CreateCustomerRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                var customerDTO = mapper.Map(new Customer());

                // The default is set on the DTO after mapping, so it replaces whatever document id
                // type the mapper produced from the new entity.
                customerDTO.DocumentIdType = CustomerDocumentIdType.CIF;
                transaction.Commit();
                var newCustomerResponse = new CreateCustomerResponse();
                newCustomerResponse.Data = customerDTO;
                return newCustomerResponse;
            }
		}
	}
}

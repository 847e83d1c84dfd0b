/*
 * Loads one customer by the requested id and returns it mapped to the edit DTO. This is the same
 * read-and-map path EditCustomerTypeHandler uses for customer types.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Customers
{
    public class EditCustomerHandler : AutoCommitMessageHandler<EditCustomerRequest>
    {
        private readonly ICustomerRepository repository;
        private readonly IMapper<Customer, Bus.SystemManagement.DTOs.CustomerForEditionDTO> mapper;

        public EditCustomerHandler(ICustomerRepository repository,
            IMapper<Customer, Bus.SystemManagement.DTOs.CustomerForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(EditCustomerRequest request)
        {
            var response = new EditCustomerResponse();
            var customer = repository.FindById(request.Id);
            // This mapper type is shared with CreateCustomerHandler and DuplicateCustomerHandler,
            // so the edit, create and duplicate forms receive the same DTO shape.
            response.Data = mapper.Map(customer);
            return response;
        }
    }
}

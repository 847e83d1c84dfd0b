/*
 * Loads an internal customer by the request's id and returns it mapped to an edition DTO for the
 * client's form; the record is only read.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalCustomer
{
    public class EditInternalCustomerHandler : AutoCommitMessageHandler<EditInternalCustomerRequest>
    {
        private readonly IInternalCustomerRepository repository;
        private readonly IMapper<Domain.Restaurant.InternalCustomer, InternalCustomerForEditionDTO> mapper;


        public EditInternalCustomerHandler(IInternalCustomerRepository repository, 
                                           IMapper<Domain.Restaurant.InternalCustomer, InternalCustomerForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(EditInternalCustomerRequest request)
        {
            // The Id is kept as stored, unlike the duplicate handler which resets it to 0, so a
            // later save of this DTO updates the same record rather than adding one.
            return new EditInternalCustomerResponse()
            {
                Data = mapper.Map(repository.FindById(request.Id))
            };
        }
    }
}

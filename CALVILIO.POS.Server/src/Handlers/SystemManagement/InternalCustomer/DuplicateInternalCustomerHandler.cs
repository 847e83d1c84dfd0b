/*
 * Prepares a copy of an existing internal customer for editing: the stored record is mapped to an
 * edition DTO and its Id is cleared.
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
    public class DuplicateInternalCustomerHandler : AutoCommitMessageHandler<DuplicateInternalCustomerRequest>
    {
        private readonly IInternalCustomerRepository repository;
        private readonly IMapper<Domain.Restaurant.InternalCustomer, InternalCustomerForEditionDTO> mapper;

        public DuplicateInternalCustomerHandler(IInternalCustomerRepository repository, 
                                                IMapper<Domain.Restaurant.InternalCustomer, InternalCustomerForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(DuplicateInternalCustomerRequest request)
        {
            // Nothing is written here; the repository is only read.
            Domain.Restaurant.InternalCustomer internalCustomer = repository.FindById(request.Id);
            InternalCustomerForEditionDTO editionDTO = mapper.Map(internalCustomer);
            // Setting Id to 0 is what makes the copy new: SaveInternalCustomerHandler loads an
            // existing record only when the Id is non-zero and otherwise creates one, so without
            // this a save of the copy would overwrite the original.
            editionDTO.Id = 0;

            return new DuplicateInternalCustomerResponse()
            {
                Data = editionDTO
            };
        }
    }
}

/*
 * Produces an unsaved copy of an existing customer type for editing. The stored entity is loaded
 * and mapped to an edition DTO, and the DTO is then detached from its source. The transaction is
 * rolled back, so nothing touched while reading is written.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CustomerTypes
{
    public class DuplicateCustomerTypeHandler : AbstractMessageHandler<DuplicateCustomerTypeRequest>
    {
        private readonly ICustomerTypeRepository repository;
        private readonly IMapper<CustomerType, CustomerTypeForEditionDTO> mapper;

        public DuplicateCustomerTypeHandler(ICustomerTypeRepository repository, IMapper<CustomerType,CustomerTypeForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(DuplicateCustomerTypeRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                CustomerTypeForEditionDTO dto = mapper.Map(repository.FindById(message.Id));
                // With Id reset to 0, the returned data no longer refers to the source customer
                // type. Only Id and Name change; every other mapped value is kept from the source.
                dto.Id = 0;
                dto.Name = dto.Name.GetCopyOfText();
                // Rollback rather than commit, because the handler only reads. Any change tracked
                // during mapping is dropped.
                transaction.Rollback();
                return new DuplicateCustomerTypeResponse
                           {
                               Data = dto
                           };
            }
        }
    }
}

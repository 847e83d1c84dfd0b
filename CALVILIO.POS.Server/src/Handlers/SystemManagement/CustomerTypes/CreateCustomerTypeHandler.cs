/*
 * Answers a create request by building a blank customer type with an empty name and mapping it to
 * an edition DTO, so the client starts editing from the mapper's defaults. The transaction only
 * wraps the mapping and is committed straight after.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CustomerTypes
{
    public class CreateCustomerTypeHandler : AbstractMessageHandler<CreateCustomerTypeRequest>
    {
        private readonly IMapper<CustomerType, CustomerTypeForEditionDTO> mapper;

        public CreateCustomerTypeHandler(IMapper<CustomerType, CustomerTypeForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreateCustomerTypeRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                // The new entity exists only in memory and is not handed to any repository here,
                // so the commit has nothing of it to write.
                CustomerTypeForEditionDTO forEdition = mapper.Map(new CustomerType(""));
                transaction.Commit();
                return new CreateCustomerTypeResponse
                           {
                               Data = forEdition
                           };
            }
        }
    }
}

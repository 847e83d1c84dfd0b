/*
 * Produces a pre-filled edit DTO for a new customer copied from an existing one. The source is
 * loaded and mapped. The DTO is then turned into a new record: Id zero, names passed through
 * GetCopyOfText, and card number and Cif blanked.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Customers
{
	public class DuplicateCustomerHandler : AbstractMessageHandler<DuplicateCustomerRequest>
	{
		private readonly ICustomerRepository repository;
        private readonly IMapper<Customer, Bus.SystemManagement.DTOs.CustomerForEditionDTO> mapper;

        public DuplicateCustomerHandler(ICustomerRepository repository,
            IMapper<Customer, Bus.SystemManagement.DTOs.CustomerForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override Bus.Common.Messages.AbstractMessage Handle(DuplicateCustomerRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                var customer = repository.FindById(message.Id);
                var customerDto = mapper.Map(customer);
                
                // Zeroing the Id detaches the DTO from the source customer, so the copy is not
                // tied to the original record.
                customerDto.Id = 0;
                customerDto.FiscalName = customerDto.FiscalName.GetCopyOfText();
                customerDto.BusinessName = customerDto.BusinessName.GetCopyOfText();
                customerDto.CardNumber = string.Empty;
                // The Cif is one of the two fields GetPossibleDuplicateCustomersHandler compares,
                // and a blank Cif there yields no matches.
                customerDto.Cif = string.Empty;
                // The handler rolls back instead of committing because it only reads and edits the
                // DTO. The copy exists only in the returned DTO.
                transaction.Rollback();
                var duplicateResponse = new DuplicateCustomerResponse();
                duplicateResponse.Data = customerDto;
                return duplicateResponse;
            }
        }
	}
}

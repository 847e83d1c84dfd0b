/*
 * Builds a new, unsaved Supplier with its parameterless constructor and returns it mapped to the
 * edition DTO. The transaction is opened and committed around the mapping, but no repository is
 * called, so nothing is written here. The response carries only the values a fresh Supplier starts
 * with.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Suppliers
{
    public class CreateSupplierHandler : AbstractMessageHandler<CreateSupplierRequest>
    {
        private readonly IMapper<Supplier, SupplierForEditionDTO> mapper;

        public CreateSupplierHandler(IMapper<Supplier, SupplierForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreateSupplierRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                var supplier = new Supplier();
                SupplierForEditionDTO editionDTO = mapper.Map(supplier);
                transaction.Commit();

                return new CreateSupplierResponse{ Data = editionDTO };
            }
        }
    }
}

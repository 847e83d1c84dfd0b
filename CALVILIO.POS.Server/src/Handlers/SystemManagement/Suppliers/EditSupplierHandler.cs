/*
 * Answers an edit-supplier request by loading the supplier with the request's Id and mapping it
 * into the edition DTO that the response carries. Nothing is written back to the repository.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Suppliers
{
    /// <summary>
    /// Returns one supplier as an edition DTO; the base class handles the transaction.
    /// </summary>
    public class EditSupplierHandler : AutoCommitMessageHandler<EditSupplierRequest>
    {
        private readonly ISupplierRepository repository;
        private readonly IMapper<Supplier, SupplierForEditionDTO> mapper;

        public EditSupplierHandler(ISupplierRepository repository, IMapper<Supplier, SupplierForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(EditSupplierRequest request)
        {
            Supplier supplier = repository.FindById(request.Id);
            // The mapper gets whatever FindById returned. What a caller sees for an unknown Id
            // therefore depends on the repository and the mapper.
            return new EditSupplierResponse {Data = mapper.Map(supplier)};
        }
    }
}

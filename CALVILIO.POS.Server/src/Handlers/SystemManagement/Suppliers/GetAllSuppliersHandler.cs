/*
 * Answers a get-all-suppliers request by reading every supplier from the repository, mapping each
 * one into a list DTO, and returning them as an array in the response.
 */
using System.Linq;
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
    /// Lists every supplier in list form.
    /// </summary>
    public class GetAllSuppliersHandler : AutoCommitMessageHandler<GetAllSuppliersRequest>
    {
        private readonly ISupplierRepository repository;
        private readonly IMapper<Supplier, SupplierInListDTO> mapper;

        public GetAllSuppliersHandler(ISupplierRepository repository, IMapper<Supplier, SupplierInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetAllSuppliersRequest request)
        {
            // Select is lazy, so this line only builds the query and maps nothing yet. Each
            // supplier is mapped when ToArray runs below. An empty repository gives an empty array
            // rather than null.
            var supplierDTOs = repository.FindAll().Select(supplier => mapper.Map(supplier));
            // ToArray runs the mapping while the auto-commit transaction is still open.
            return new GetAllSuppliersResponse {All = supplierDTOs.ToArray()};
        }
    }
}

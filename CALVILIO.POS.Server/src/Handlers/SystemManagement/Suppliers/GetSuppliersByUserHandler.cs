/*
 * Answers a suppliers-by-user request. It asks the data-by-user service for the suppliers tied to
 * the sending user's Id, maps each one into a list DTO, and returns them as an array.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Suppliers
{
    /// <summary>
    /// Lists only the suppliers that the sending user may see.
    /// </summary>
    public class GetSuppliersByUserHandler : AutoCommitMessageHandler<GetSuppliersByUserRequest>
    {
        private readonly IMapper<Supplier, SupplierInListDTO> mapper;
        private readonly IDataByUserService dataService;

        public GetSuppliersByUserHandler(IDataByUserService dataService, 
            IMapper<Supplier, SupplierInListDTO> mapper)
        {
            this.dataService = dataService;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetSuppliersByUserRequest request)
        {
            // Sender.UserId must be set; Value throws on a request without a user.
            var suppliers = dataService.GetSuppliersBy(request.Sender.UserId.Value);
            // The mapper's Map method is passed as a method group, which behaves like a lambda
            // calling it. No mapping happens until ToArray materialises the sequence on the next
            // line.
            var suppliesDTOs = suppliers.Select(mapper.Map);

            return new GetSuppliersByUserResponse { All = suppliesDTOs.ToArray() };
        }
    }
}

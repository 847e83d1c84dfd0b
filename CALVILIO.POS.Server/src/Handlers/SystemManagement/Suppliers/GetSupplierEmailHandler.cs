/*
 * Finds the email to use for a supplier, either for one warehouse when WarehouseId is given or in
 * general, and returns it in the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Suppliers
{
    public class GetSupplierEmailHandler : AutoCommitMessageHandler<GetSupplierEmailRequest>
    {
        private readonly ISupplierRepository supplierRepository;

        public GetSupplierEmailHandler(ISupplierRepository supplierRepository)
        {
            this.supplierRepository = supplierRepository;
        }

        protected override AbstractMessage Process(GetSupplierEmailRequest request)
        {
            var supplier = supplierRepository.FindById(request.SupplierId);
            var email = request.WarehouseId.HasValue
                ? supplier.GetEmailBy(request.WarehouseId.Value)
                : supplier.Email;

            // If GetEmailBy yields null or "", the general Email is used instead, so a warehouse
            // request returns an empty value only when Email itself is empty.
            return new GetSupplierEmailResponse { Email = string.IsNullOrEmpty(email) ? supplier.Email : email };
        }
    }
}

/*
 * Tells the client whether to warn that a supplier document number is already used. The answer is
 * true only when the supplier has WarnIfPurchaseDocumentAlreadyExists set and at least one
 * purchase order for that supplier carries that reference.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class MustWarnDuplicatedPurchaseOrderNumberHandler : AutoCommitMessageHandler<MustWarnDuplicatedPurchaseOrderNumberRequest>
    {
        private readonly IPurchaseOrderRepository orderRepository;
        private readonly ISupplierRepository     supplierRepository;

        public MustWarnDuplicatedPurchaseOrderNumberHandler(IPurchaseOrderRepository orderRepository, ISupplierRepository supplierRepository)
        {
            this.orderRepository    = orderRepository   ;
            this.supplierRepository = supplierRepository;
        }

        protected override AbstractMessage Process(MustWarnDuplicatedPurchaseOrderNumberRequest request)
        {
            var supplier = supplierRepository.FindById(request.SupplierId);
            // This query runs even when the supplier's setting turns the warning off.
            var orders = orderRepository.FindBySupplierReference(request.SupplierId, request.SupplierDocumentNumber);
            // With the setting off, the reply is false whatever the query found.
            return new MustWarnDuplicatedPurchaseOrderNumberResponse
            {
                DocumentNumberExists = supplier.WarnIfPurchaseDocumentAlreadyExists && orders.Any(),
            };
        }
    }
}

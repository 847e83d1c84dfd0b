/*
 * Returns a purchase order as an edition DTO for the requesting user. The supplier snapshot stored
 * on the order is combined with the supplier's current HidePrices setting. The handler loads the
 * order, rebuilds its supplier details, checks that the sender may handle the order, maps the
 * result, and then rolls the transaction back instead of committing it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class EditPurchaseOrderHandler : AbstractMessageHandler<EditPurchaseOrderRequest>
    {
        private readonly IPurchaseOrderRepository repository;
        private readonly IPurchaseOrderForEditionMapper mapper;
        private readonly IWarehouseDocumentService service;
        private readonly ISupplierRepository supplierRepository;

        public EditPurchaseOrderHandler(IPurchaseOrderRepository repository, IPurchaseOrderForEditionMapper mapper, IWarehouseDocumentService service,
            ISupplierRepository supplierRepository)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.service = service;
            this.supplierRepository = supplierRepository;
        }

        public override AbstractMessage Handle(EditPurchaseOrderRequest message)
        {
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                EditPurchaseOrderResponse response;
                var order = repository.GetForReadOnly(message.Id);
                // The supplier details are replaced on the loaded order so that the mapper sees
                // the refreshed HidePrices value.
                order.Supplier = GetSupplierDetails(order);

                // This runs after the supplier lookup but before mapping, so an unauthorised
                // sender gets no data back.
                service.AssertUserCanHandlePurchaseOrder(message.Sender.UserId.Value, message.Id);
                
                response = new EditPurchaseOrderResponse { Data = mapper.Map(order, message.Sender.UserId.Value) };
                // The transaction is rolled back, not committed. The supplier reassignment is used
                // only to build the response.
                transaction.Rollback();
                return response;
            }
        }

        /// <summary>
        /// All fields come from the order's stored supplier snapshot except HidePrices, which is
        /// read from the live supplier record.
        /// </summary>
        private SupplierDetails GetSupplierDetails(PurchaseOrder purchaseOrder)
        {
            // If the repository returns null for this id, reading HidePrices below throws.
            Supplier supplier = this.supplierRepository.FindById(purchaseOrder.Supplier.Id);
            return new SupplierDetails(purchaseOrder.Supplier.Id,purchaseOrder.Supplier.FiscalName, purchaseOrder.Supplier.Cif, purchaseOrder.Supplier.Address, purchaseOrder.Supplier.ApplySurcharge, supplier.HidePrices);
        }
    }
}

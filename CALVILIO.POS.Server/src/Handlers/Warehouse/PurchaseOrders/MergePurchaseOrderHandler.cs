/*
 * Merges two or more draft purchase orders for the same supplier and warehouse into one new order.
 * All checks run before anything is written. The new order takes its serial number from the first
 * order's warehouse purchase-order series. Its order date, delivery date and supplier document
 * number come from the request. Every line of every source order is copied into it and it is
 * saved. Each source order then has its attachments removed and is deleted. The new order's id is
 * returned.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class MergePurchaseOrderHandler : AutoCommitMessageHandler<MergePurchaseOrderRequest>
    {
        private readonly IPurchaseOrderRepository repository;
        private readonly IAttachmentService attachmentService;

        public MergePurchaseOrderHandler(IPurchaseOrderRepository repository, IAttachmentService attachmentService)
        {
            this.repository = repository;
            this.attachmentService = attachmentService;
        }

        protected override AbstractMessage Process(MergePurchaseOrderRequest request)
        {
            // Fewer than two ids fail here, before any order is loaded.
            Check.Require(request.OrderIdsToMerge.Length >= 2, "Debe haber al menos dos pedidos a fusionar");
            var orders = request.OrderIdsToMerge.Select(x => repository.GetForModification(x)).ToArray();
            // Every order is compared with the first one. For example, supplier ids 5, 5, 7 fail
            // this check.
            Check.Require(orders.All(o => o.Supplier.Id == orders[0].Supplier.Id), "Todos los pedidos deben ser al mismo proveedor para realizar la fusión.");
            Check.Require(orders.All(o => o.Warehouse.Id == orders[0].Warehouse.Id), "Todos los pedidos deben hacerse contra el mismo almacén para realizar la fusión.");
            Check.Require(orders.All(o => o.Status == PurchaseOrderStatus.Draft), "Todos los pedidos deben estar en estado borrador para realizar la fusión.");

            // All orders share one warehouse at this point, so using orders[0]'s series and
            // supplier is the same as using any of them.
            var newOrder = new PurchaseOrder(orders[0].Warehouse.PurchaseOrderSerie.GenerateSerialNumber(), request.OrderDate, orders[0].Supplier, orders[0].Warehouse, request.SupplierDocumentNumber)
            {
                DeliveryDate = request.DeliveryDate
            };
            // Lines are copied in request id order and then in each order's line order. Product,
            // quantity, price, cash discount, cash discount rate and the purchase-condition flag
            // are carried over.
            orders.SelectMany(x => x.Lines).ToList().ForEach(line => newOrder.AddLine(line.Product, line.OrderedQuantityInPurchaseUnit, line.PricePerPurchaseUnit, line.CashDiscount, line.CashDiscountRate, line.HasPurchaseConditionApplied, ""));
            repository.Save(newOrder);

            // Attachments of the source orders are removed, not moved to the new order.
            foreach (var order in orders)
            {
                attachmentService.RemoveAll(order);
                repository.Delete(order);
            }

            return new MergePurchaseOrderResponse
            {
                NewOrderId = newOrder.Id
            };
        }
    }
}

/*
 * Mirrors purchase orders placed with an internal supplier: confirming one asks the internal order
 * service to create the matching internal order, and undoing the confirmation asks it to cancel
 * that order. Both handlers first run the same eligibility check. The supplier must be registered
 * as internal, and the purchase order's warehouse must belong to an internal customer. The
 * supplier's workplace must allow document creation in the web admin, and a warehouse must resolve
 * on the supplier side. The check reads the repositories again on every call and can throw a
 * DomainException when the supplier's sale center no longer exists.
 */
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Warehouse;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
    public class InternalOrdersListener : IDomainEventListener<PurchaseOrderConfirmedEvent>,
                                          IDomainEventListener<PurchaseOrderConfirmUndoneEvent>
    {
        private readonly IInternalOrderService internalOrderService;
        private readonly IInternalSupplierRepository internalSupplierRepository;
        private readonly IInternalCustomerRepository internalCustomerRepository;
        private readonly ISaleCenterRepository saleCenterRepository;

        public InternalOrdersListener(IInternalSupplierRepository internalSupplierRepository, IInternalOrderService internalOrderService, IInternalCustomerRepository internalCustomerRepository, ISaleCenterRepository saleCenterRepository)
        {
            this.internalSupplierRepository = internalSupplierRepository;
            this.internalOrderService = internalOrderService;
            this.internalCustomerRepository = internalCustomerRepository;
            this.saleCenterRepository = saleCenterRepository;
        }

        public void Notify(PurchaseOrderConfirmedEvent args)
        {
            if (CanCreateInternalPurchase(args.PurchaseOrder))
            {
                internalOrderService.CreateFromPurchaseOrder(args.PurchaseOrder);
            }
        }

        private bool CanCreateInternalPurchase(PurchaseOrder argsPurchaseOrder)
        {
            // Either lookup can come back empty: customer is tested with HasValue, while supplier
            // is unwrapped through Convert and GetValueOr with a fallback.
            var supplier = internalSupplierRepository.FindBySupplierId(argsPurchaseOrder.Supplier.Id);
            var customer = internalCustomerRepository.FindByWarehouseId(argsPurchaseOrder.Warehouse.Id);

            var supplierWarehouse = supplier.Convert(s =>
                                                     {
                                                         var saleCenter = saleCenterRepository.FindById(s.Location.SaleCenterId);
                                                         // A missing sale center aborts the check with a
                                                         // localized DomainException that names the
                                                         // supplier's fiscal name, so the confirm or undo
                                                         // handler fails instead of skipping.
                                                         if (saleCenter == null)
                                                         {
                                                             throw new DomainException(Localize.Text(Msg.MSG_INTERNAL_CUSTOMER_SALE_CENTER_HAS_BEEN_DELETED,
                                                                                                     s.Supplier.FiscalName));
                                                         }
                                                         // The supplier POS's own warehouse wins, and only
                                                         // when it is the Null warehouse does the sale
                                                         // center's warehouse stand in.
                                                         return s.Pos.Warehouse.Equals(Warehouse.Warehouse.Null) ? saleCenter.Warehouse : s.Pos.Warehouse;
                                                     })
                                     .GetValueOr(Warehouse.Warehouse.Null);

            // The sale-center lookup above has already run by this point, so it can throw even
            // when no internal customer matches.
            if (customer.HasValue && supplier.Convert(s => s.Workplace.CanCreateDocumentsInWebAdmin).GetValueOr(false))
            {
                // Eligible only if a real warehouse was resolved; an absent supplier falls back to
                // the Null warehouse and yields false.
                return !supplierWarehouse.Equals(Warehouse.Warehouse.Null);
            }
            return false;
        }

        public void Notify(PurchaseOrderConfirmUndoneEvent args)
        {
            // The check uses the repositories' state at undo time, so if the supplier or customer
            // setup changed since confirmation, the cancellation is skipped.
            if (CanCreateInternalPurchase(args.PurchaseOrder))
            {
                internalOrderService.CancelFromPurchaseOrder(args.PurchaseOrder);
            }
        }
    }
}

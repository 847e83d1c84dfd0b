/*
 * Saves purchase orders after checking the rules for internal suppliers and internal customers,
 * then optionally records an audit event. The check runs before Save, so an order that breaks a
 * rule throws an ArgumentException and is never stored. The flush through the current unit of work
 * happens before Updated and the audit entry.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using System;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class PurchaseOrderService : IPurchaseOrderService
    {
        private readonly IAuditEventDAO audit;
        private readonly IPurchaseOrderRepository repository;
        private readonly IInternalSupplierRepository internalSupplierRepository;
        private readonly IInternalCustomerRepository internalCustomerRepository;

        public PurchaseOrderService(IAuditEventDAO audit, IPurchaseOrderRepository repository, IInternalSupplierRepository internalSupplierRepository, IInternalCustomerRepository internalCustomerRepository)
        {
            this.audit = audit;
            this.repository = repository;
            this.internalSupplierRepository = internalSupplierRepository;
            this.internalCustomerRepository = internalCustomerRepository;
        }

        /// <summary>
        /// disableAudit skips only the audit event; the order is still checked, saved, flushed and
        /// marked updated.
        /// </summary>
        public void Add(CALVILIO.POS.Bus.Common.DTOs.SenderDTO sender, PurchaseOrder order, bool disableAudit)
        {
            CheckForInternalCompatibility(order);
            repository.Save(order);
            UnitOfWork.Current.Flush();
            order.Updated();
            if (!disableAudit)
            {
                audit.Register(Audit.Event(AuditEventType.PurchaseOrder_Save, sender)
                                    .Text(Res.Msg.MSG_PURCHASE_ORDER_SAVED, Audit.String(order))
                                    .Details(Audit.Details(order)));
            }
        }

        /// <summary>
        /// Applies two rules. An order from an internal supplier must go to a warehouse that has an
        /// internal customer. Neither the internal supplier nor the warehouse's internal customer
        /// may apply a surcharge.
        /// </summary>
        private void CheckForInternalCompatibility(PurchaseOrder order)
        {
            var internalSupplier = internalSupplierRepository.FindBySupplierId(order.Supplier.Id);
            var internalCustomer = internalCustomerRepository.FindByWarehouseId(order.Warehouse.Id);
            // An internal customer without an internal supplier is allowed, but its surcharge rule
            // below still applies.
            if (internalSupplier.HasValue && !internalCustomer.HasValue)
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INTERNAL_SUPPLIER_PURCHASE_ORDER_MUST_HAVE_INTERNAL_CUSTOMER_ASSOCIATED_WAREHOUSE));

            // The lambda runs only when an internal supplier was found.
            internalSupplier.Apply(isp =>
                                       {
                                           if (isp.Supplier.ApplySurcharge)
                                               throw new ArgumentException(Localize.Text(Res.Msg.MSG_INTERNAL_SUPPLIER_PRUCHASE_ORDER_CANNOT_APPLY_SURCHARGE));
                                       });

            // This is checked even when the supplier is not internal.
            internalCustomer.Apply(ic =>
                                       {
                                           if (ic.Customer.ApplySurcharge)
                                               throw new ArgumentException(Localize.Text(Res.Msg.MSG_INTERNAL_CUSTOMER_PURCHASE_ORDER_CANNOT_APPLY_SURCHARGE));
                                       });
        }
    }
}

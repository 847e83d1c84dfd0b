/*
 * Saves a purchase order from its edit-form DTO and returns the saved order mapped back for
 * editing. For an existing order (non-zero id), the stored order is loaded first. A supplier
 * change is audited unless the DTO disables auditing, and a supplier change is refused on a
 * Delivered or Confirmed order. The DTO is then mapped to a PurchaseOrder and handed to the
 * purchase order service with the sender and the audit flag. New orders (id 0) skip the supplier
 * checks.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;
using System;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class SavePurchaseOrderHandler : AutoCommitMessageHandler<SavePurchaseOrderRequest>
    {
        private readonly IPurchaseOrderRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IMapper<PurchaseOrderForEditionDTO, PurchaseOrder> fromDTOMapper;
        private readonly IPurchaseOrderForEditionMapper toDTOMapper;
        private readonly IPurchaseOrderService service;

        public SavePurchaseOrderHandler(IPurchaseOrderRepository repository
                                        , IAuditEventDAO auditory
                                        , IMapper<PurchaseOrderForEditionDTO, PurchaseOrder> fromDTOMapper
                                        , IPurchaseOrderForEditionMapper toDTOMapper
                                        , IPurchaseOrderService service)
        {
            this.repository = repository;
            this.fromDTOMapper = fromDTOMapper;
            this.toDTOMapper = toDTOMapper;
            this.service = service;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SavePurchaseOrderRequest request)
        {
            // An id of 0 is treated as a new order, so there is no stored supplier to compare
            // against.
            if (request.Data.Id != 0)
                CheckIfSupplierHasChanged(request);

            // The DTO is mapped only after the supplier checks. The checks compare against the
            // stored order as loaded before the mapper runs.
            var order = fromDTOMapper.Map(request.Data);

            // Adding, storing and any audit of the save itself are left to the service. The
            // DisableAudit flag is passed on to it.
            service.Add(request.Sender, order, request.Data.DisableAudit);

            return new SavePurchaseOrderResponse
            {
                Data = toDTOMapper.Map(order, request.Sender.UserId.Value),
            };
        }

        /// <summary>
        /// Loads the stored order and compares its supplier id with the DTO's. An audit entry is
        /// recorded only when the ids differ and DisableAudit is false. The consistency rule is
        /// then enforced regardless of the audit flag.
        /// </summary>
        private void CheckIfSupplierHasChanged(SavePurchaseOrderRequest request)
        {
            var dto = request.Data;
            var originalOrder = repository.GetForModification(dto.Id);

            // When the supplier changed on a Delivered or Confirmed order, the audit is registered
            // here before the exception below is thrown.
            if (originalOrder.Supplier.Id != dto.Supplier.Id && !request.Data.DisableAudit)
                AuditSupplierChange(originalOrder, dto, request);

            EnsureInconsistentPurchaseOrderIsPrevented(originalOrder, dto);
        }

        /// <summary>
        /// Records a supplier change. The old and new suppliers are each given as id, slash and
        /// fiscal name, for example "7/Supplier A" and "9/Supplier B".
        /// </summary>
        private void AuditSupplierChange(PurchaseOrder originalOrder, PurchaseOrderForEditionDTO purchaseOrder
                                        , SavePurchaseOrderRequest request)
        {
            auditory.Register(Audit.Event(AuditEventType.PurchaseOrder_SupplierChange, request)
                                    .Text(Msg.MSG_PURCHASE_ORDER_SUPPLIER_CHANGED, Audit.String(originalOrder),
                                            String.Format("{0}/{1}", originalOrder.Supplier.Id, originalOrder.Supplier.FiscalName),
                                            String.Format("{0}/{1}", purchaseOrder.Supplier.Id, purchaseOrder.Supplier.FiscalName)));
        }

        /// <summary>
        /// Throws a localized DomainException when a Delivered or Confirmed order would get a
        /// different supplier id. An order in any other status may change supplier, and keeping the
        /// same supplier always passes.
        /// </summary>
        public static void EnsureInconsistentPurchaseOrderIsPrevented(PurchaseOrder order, PurchaseOrderForEditionDTO dto)
        {
            if(order.Status.IsIn(PurchaseOrderStatus.Delivered, PurchaseOrderStatus.Confirmed) && order.Supplier.Id != dto.Supplier.Id)
                throw new DomainException(Localize.Text(Msg.MSG_PURCHASE_ORDER_SUPPLIER_CANNOT_BE_CHANGED));
        }

    }
}

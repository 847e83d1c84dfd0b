/*
 * Exports purchase orders found for a business day and a set of workplaces as PurchaseOrderModel
 * items. The repository filters them and they are sorted. ToModel then maps each order together
 * with its lines, reading the supplier's account code from the current session. Optional text
 * fields that are null or empty, and a missing delivery date, are exported as not found rather
 * than as empty values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class PurchaseOrderExporter<TDocument> : DocumentExporter<TDocument, PurchaseOrderModel>
    {
        protected override string ElementName
        {
            get { return ("PurchaseOrders"); }
        }
        /// <summary>
        /// The repository is injected through the constructor and is the only source of orders to
        /// export.
        /// </summary>
        private readonly IPurchaseOrderRepository repository;

        public PurchaseOrderExporter(IModelWriter<TDocument> writer, IPurchaseOrderRepository repository)
            : base(writer)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Sorting by serie name, then number, then id gives a repeatable output order. The id
        /// decides between orders that share a serial number.
        /// </summary>
        protected override IEnumerable<PurchaseOrderModel> GetItemsToExport(ExportDataParamsDTO @params)
        {
            return repository.FindByDate(@params.BusinessDay, @params.WorkplaceIds, @params.IncludeProcessed)
                .OrderBy(x => x.SerialNumber.SerieName)
                .ThenBy(x => x.SerialNumber.Number)
                .ThenBy(x => x.Id)
                .Select(ToModel);
        }

        /// <summary>
        /// Public and static, so it can be called without an exporter instance, but it needs an
        /// open UnitOfWork session. When the supplier cannot be loaded, the model gets a null
        /// account code.
        /// </summary>
        public static PurchaseOrderModel ToModel(PurchaseOrder order)
        {
            Supplier supplier = UnitOfWork.CurrentSession.Get<Supplier>(order.Supplier.Id);

            PurchaseOrderModel model = new PurchaseOrderModel
                {
                    Serie = order.SerialNumber.SerieName,
                    Number = order.SerialNumber.Number,
                    Warehouse = order.Warehouse.ToModel()
                };
            model.Supplier = order.Supplier.ToModel(supplier != null ? supplier.AccountCode : null);
            // An order without a delivery date exports DeliveryDate as not found, not as a null
            // value.
            model.DeliveryDate = !order.DeliveryDate.HasValue ? XOptionalNullable<DateTime>.NotFound("DeliveryDate") : order.DeliveryDate.Value.AsFound("DeliveryDate");
            // Null and empty strings are both exported as not found, so the two cases cannot be
            // told apart in the output.
            model.SupplierDocumentNumber = string.IsNullOrEmpty(order.SupplierDocumentNumber) ? XOptionalNullable<string>.NotFound("SupplierDocumentNumber") : order.SupplierDocumentNumber.AsFound("SupplierDocumentNumber");
            model.Date = order.OrderDate;
            model.Lines = order.Lines.Select(line => ToLineModel(order, line)).ToArray();
            model.Status = order.Status.ToString();
            model.Notes = string.IsNullOrEmpty(order.Notes) ? XOptionalNullable<string>.NotFound("Notes") : order.Notes.AsFound("Notes");
            model.Discounts = new DiscountsInDocumentModel
                {
                    CashDiscount = order.CashDiscount, 
                    DiscountRate = order.DiscountRate
                }.AsFound("Discounts");
            model.Totals = order.Amount.ToModel();
            // Unlike the other optional fields, ProcessedDate is always marked as found, whatever
            // the order holds.
            model.ProcessedDate = order.ProcessedDate.AsFound("ProcessedDate");

            return model;
        }

        /// <summary>
        /// Index is the line's zero-based position in the order, found by searching a fresh array
        /// of all lines, so the third line gets 2. Quantities and price are given in purchase
        /// units.
        /// </summary>
        private static PurchaseOrderLineModel ToLineModel(PurchaseOrder order, PurchaseOrderLine line)
        {
            return new PurchaseOrderLineModel
                {
                    Index = Array.IndexOf(order.Lines.ToArray(), line),
                    Product = line.Product.ToModel(),
                    OrderedQuantity = line.OrderedQuantityInPurchaseUnit,
                    DeliveredQuantity = line.DeliveredQuantityInPurchaseUnit.AsFound("DeliveredQuantity"),
                    Price = line.PricePerPurchaseUnit,
                    DiscountRate = line.DiscountRate,
                    CashDiscount = line.CashDiscount,
                    TotalAmount = line.TotalAmount.AsFound("TotalAmount"),
                    Notes = string.IsNullOrEmpty(line.Notes) ? XOptionalNullable<string>.NotFound("Notes") : line.Notes.AsFound("Notes")
                };
        }
    }
}

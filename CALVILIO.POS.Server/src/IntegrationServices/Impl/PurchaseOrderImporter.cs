/*
 * Imports purchase orders from a read document, replacing any stored order with the same serie and
 * number unless that order has already been delivered in whole or in part. For each model,
 * SaveItem checks that the stock module is enabled and that the serie exists. It then deletes the
 * previous order, builds a new PurchaseOrder with its lines, discounts, tax adjustment and
 * processing date, and adds it through the purchase order service on behalf of the first admin
 * user. After all items, each serie's last number is raised to the highest number imported. All
 * database work goes through the current UnitOfWork session.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.ApplicationCore.Services;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Documents;
    using CALVILIO.POS.Common.Localization;
    using static CALVILIO.POS.Common.Localization.Res;
    using CALVILIO.POS.Common.Restaurant;
    using CALVILIO.POS.Domain.Catalogue;
    using CALVILIO.POS.Domain.Factories;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Domain.Warehouse;
    using CALVILIO.POS.Infrastructure.Configuration;
    using CALVILIO.POS.Infrastructure.DB.Hub;
    using CALVILIO.POS.Infrastructure.System;
    using CALVILIO.POS.Server.Extensions;
    using CALVILIO.POS.Server.Mappers;
    using CALVILIO.POS.Server.Services;
    using CALVILIO.Stack.Persistence;
    using log4net;
    using NHibernate;
    using NHibernate.Transform;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Maps PurchaseOrderModel items onto PurchaseOrder domain objects; the constructor only
    /// forwards its dependencies to the base importer.
    /// </summary>
    public class PurchaseOrderImporter<TDocument> : DocumentImporter<TDocument, PurchaseOrderModel>
    {
        public PurchaseOrderImporter(
            ILog logger,
            IDocumentValidator<TDocument> validator,
            IModelReader<TDocument> reader,
            ICustomerRepository customerRepository,
            ITicketFactory ticketFactory,
            ISaleFormatRepository saleFormatRepository,
            IWarehouseRepository warehouseRepository,
            IObjectPersister<ServerSettings> settingsStore,
            IDiscardTicketNotifications discardedTickets,
            ILotRepository lotRepository,
            IProductRepository productRepository,
            ISalesOrderService salesOrderService,
            IMapper<Address, AddressDTO> addressMapper,
            IMessageFactory messageFactory,
            ICreateDocumentParamsFactory paramsFactory,
            IInvoiceService invoiceService,
            IDeliveryNoteService deliveryNoteService,
            IPurchaseOrderService purchaseOrderService,
            IIncomingDeliveryNoteService incomingDeliveryNoteService,
            IPurchaseInvoiceService purchaseInvoiceService,
            ICountryNameConverter countryNameConverter,
            ISupplierRepository supplierRepository)
            : base(logger, validator, reader, customerRepository, ticketFactory, saleFormatRepository, warehouseRepository, settingsStore, discardedTickets, lotRepository, productRepository, salesOrderService, addressMapper, messageFactory, paramsFactory, invoiceService, deliveryNoteService, purchaseOrderService, incomingDeliveryNoteService, purchaseInvoiceService, countryNameConverter, supplierRepository)
        {
        }

        /// <summary>
        /// Name of the element that groups the purchase orders in the imported document.
        /// </summary>
        protected override string ElementName
        {
            get
            {
                return "PurchaseOrders";
            }
        }

        protected override void SaveItem(PurchaseOrderModel model, GlobalData global)
        {
            logger.DebugFormat("Importando pedido a proveedor {0}/{1}", model.Serie, model.Number);

            // Both checks run before SavePurchaseOrder, so a rejected item leaves any stored order
            // with that serial number untouched.
            this.AssertStockModuleIsEnabled();
            AssertSerieExists(model.Serie, global, DocumentType.PurchaseOrder.AsArray());
            SavePurchaseOrder(model, global);

            FlushAndEvictAllDocuments();
        }

        protected override string FormatErrorMessage(PurchaseOrderModel item)
        {
            // The message carries serie and number so the failing order can be identified in the
            // error report.
            return Localize.Text(Msg.MSG_ERROR_WHILE_IMPORTING_PURCHASE_ORDER, item.Serie, item.Number);
        }

        protected override Func<PurchaseOrderModel, object> SortExpression
        {
            get
            {
                // Orders are keyed by their document date, so under an ascending sort older orders
                // come first.
                return x => x.Date;
            }
        }

        private void SavePurchaseOrder(PurchaseOrderModel item, GlobalData global)
        {
            var existingPurchaseOrder = this.GetExistingPurchaseOrder(item.Serie, item.Number);
            // An order already in Delivered or PartialDelivery is kept as is, and the import item
            // is skipped with only a log entry and no error.
            if (existingPurchaseOrder != null && existingPurchaseOrder.Status.IsIn(PurchaseOrderStatus.Delivered, PurchaseOrderStatus.PartialDelivery))
            {
                logger.InfoFormat("Descartada importación de pedido a proveedor {0}/{1} porque ya ha sido servido parcial o totalmente en Ágora", item.Serie, item.Number);
                return;
            }

            if (existingPurchaseOrder != null)
            {
                // The delete is flushed immediately, before the replacement with the same serie
                // and number is built and added.
                this.DeletePurchaseOrder(existingPurchaseOrder);
            }

            // If no user has an admin profile, FirstOrDefault yields null and that null is what
            // GetSender receives.
            var admin = global.Users.FirstOrDefault(x => x.Profile.IsAdmin);
            var sender = this.GetSender(Maybe<PosBase>.Empty, admin);

            var order = this.CreatePurchaseOrder(item, global);

            this.purchaseOrderService.Add(sender, order, false);
        }

        protected override ImportResult AfterSaveItems(IEnumerable<PurchaseOrderModel> items, GlobalData global)
        {
            // Actualizamos el último número guardado
            items.GroupBy(x => x.Serie).Each(group =>
            {
                // Single throws if the serie is missing or its name is duplicated; SaveItem has
                // already asserted that each serie exists.
                var serieEntity = global.Series.Single(x => x.Name == group.Key);
                var maxNumber = group.Max(i => i.Number);

                // The counter only moves forward: with LastNumber 40, an imported maximum of 35
                // keeps 40, while 52 raises it to 52.
                serieEntity.LastNumber = maxNumber > serieEntity.LastNumber ? maxNumber : serieEntity.LastNumber;

                // Each serie is saved and flushed on its own pass through the group loop.
                UnitOfWork.CurrentSession.SaveOrUpdate(serieEntity);
                UnitOfWork.CurrentSession.Flush();
            });

            return ImportResult.Valid();
        }

        private PurchaseOrder CreatePurchaseOrder(PurchaseOrderModel item, GlobalData global)
        {
            // Supplier and warehouse are checked before anything is built, each with a message
            // naming the offending id and the order's serie and number.
            this.AssertSupplierIsValid(item.Supplier.Id, global, Localize.Text(Msg.MSG_PURCHASE_ORDER_WITH_INVALID_SUPPLIER, item.Supplier.Id, item.Serie, item.Number));
            var warehouse = this.GetWarehouse(item.Warehouse.Id, global, Localize.Text(Msg.MSG_PURCHASE_ORDER_WITH_INVALID_WAREHOUSE, item.Warehouse.Id, item.Serie, item.Number));
            // The supplier document number is used only when the element is both present and has a
            // value; otherwise an empty string is stored.
            var supplierDocumentNumber = item.SupplierDocumentNumber.IsPresent && item.SupplierDocumentNumber.HasValue ? item.SupplierDocumentNumber.Value : "";

            var purchaseOrder = new PurchaseOrder(
                serialNumber: new SerialNumber(item.Serie, item.Number),
                orderDate: item.Date,
                supplier: GetSupplierDetails(item.Supplier),
                warehouse: warehouse,
                supplierDocumentNumber: supplierDocumentNumber
            );

            // The comparison ignores case and only the text Draft keeps the order unconfirmed. Any
            // other status, including null, empty or unknown text, confirms it.
            if (!string.Equals(item.Status, PurchaseOrderStatus.Draft.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                purchaseOrder.Confirm();
            }

            item.Lines.Each(line =>
            {
                // Every line is validated as it is added, so the first invalid line aborts the
                // whole order with a message naming the line index and serial number.
                AssertValidVat(line.Product.VatId, global, Localize.Text(Msg.MSG_PURCHASE_ORDER_LINE_WITH_INVALID_VAT, line.Index, purchaseOrder.SerialNumber.ToString()));
                var unitOfMeasurement = this.GetUnitOfMeasurement(line.Product.PurchaseUnitId, global, Localize.Text(Msg.MSG_PURCHASE_ORDER_LINE_WITH_INVALID_UNIT, line.Index, purchaseOrder.SerialNumber.ToString()));
                // Size and colour must come together: size 3 with colour 7 is accepted, and so is
                // neither, but a size without a colour or a colour without a size throws.
                bool hasOneVariantButNotBoth = line.Product.SizeId.IsPresent ^ line.Product.ColorId.IsPresent;
                if (hasOneVariantButNotBoth)
                    throw new ArgumentException(Localize.Text(Msg.MSG_PURCHASE_ORDER_LINE_WITH_INVALID_SIZE_AND_COLOR, line.Index, purchaseOrder.SerialNumber.ToString()));
                // Lines without variants use Size.Null and Color.Null rather than null.
                var size = (line.Product.SizeId.IsPresent)
                    ? this.GetSize(global, line.Product.SizeId.Value, Localize.Text(Msg.MSG_PURCHASE_ORDER_LINE_WITH_INVALID_SIZE, line.Index, purchaseOrder.SerialNumber.ToString()))
                    : Size.Null;
                var color = (line.Product.ColorId.IsPresent)
                    ? this.GetColor(global, line.Product.ColorId.Value, Localize.Text(Msg.MSG_PURCHASE_ORDER_LINE_WITH_INVALID_COLOR, line.Index, purchaseOrder.SerialNumber.ToString()))
                    : Color.Null;

                // The supplier reference follows the same present-and-has-value rule as the
                // document number, falling back to an empty string.
                var purchasedProduct = new PurchasedProduct(line.Product.ProductId, line.Product.ProductName, line.Product.VatId, line.Product.VatRate, line.Product.SurchargeRate, unitOfMeasurement, line.Product.ProductSupplierReference.IsPresent && line.Product.ProductSupplierReference.HasValue ? line.Product.ProductSupplierReference.Value : "", size, color);

                // Line notes default to an empty string when the element is absent.
                string notes = "";
                line.Notes.IfPresent(n => notes = n);

                // The ordered quantity is passed as a quantity in the product's purchase unit
                // resolved above.
                purchaseOrder.AddLine(
                    product: purchasedProduct,
                    quantityInPurchaseUnit: line.OrderedQuantity,
                    pricePerUnit: line.Price,
                    cashDiscount: line.CashDiscount,
                    discountRate: line.DiscountRate,
                    notes: notes
                );
            });

            // Header notes and discounts are only overwritten when present in the document.
            item.Notes.IfPresent(notes => purchaseOrder.Notes = notes);
            item.Discounts.IfPresent(discounts =>
            {
                purchaseOrder.CashDiscount = discounts.CashDiscount;
                purchaseOrder.DiscountRate = discounts.DiscountRate;
            });
            // The tax adjustment compares imported totals with purchaseOrder.Amount, so it must
            // run after all lines and header discounts have been applied.
            item.Totals.IfPresent(totals => purchaseOrder.SetTaxAdjustment(this.GetDeltas(purchaseOrder.SerialNumber, purchaseOrder.Amount, totals, purchaseOrder.Supplier.ApplySurcharge, global)));
            // Processing is applied last, and only when the date element is present and not null.
            if (item.ProcessedDate.IsPresent && item.ProcessedDate.HasValue)
            {
                purchaseOrder.Process(item.ProcessedDate.Value);
            }

            return purchaseOrder;
        }

        private PurchaseOrder GetExistingPurchaseOrder(string serie, int number)
        {
            // DistinctRootEntity collapses repeated root rows from joined collections.
            // SingleOrDefault then returns null for no match and throws if more than one distinct
            // order shares the serie and number.
            return UnitOfWork.CurrentSession.QueryOver<PurchaseOrder>()
                .Where(x => x.SerialNumber.SerieName == serie && x.SerialNumber.Number == number)
                .TransformUsing(Transformers.DistinctRootEntity)
                .List()
                .SingleOrDefault();
        }

        private void DeletePurchaseOrder(PurchaseOrder order)
        {
            UnitOfWork.CurrentSession.Delete(order);
            UnitOfWork.CurrentSession.Flush();
        }
    }

    /// <summary>
    /// Serialized shape of one imported purchase order, read as a PurchaseOrder element with Line
    /// children.
    /// </summary>
    [SerializeAs("PurchaseOrder")]
    public class PurchaseOrderModel
    {
        public string Serie { get; set; }
        public int Number { get; set; }
        public WarehouseInDocumentModel Warehouse { get; set; }
        public SupplierInDocumentModel Supplier { get; set; }
        [SerializeAsDate]
        public XOptional<DateTime> DeliveryDate { get; set; }
        public XOptional<string> SupplierDocumentNumber { get; set; }
        [SerializeAsDate]
        public DateTime Date { get; set; }
        [SerializeAsArray(ElementName = "Line")]
        public PurchaseOrderLineModel[] Lines { get; set; }
        /// <summary>
        /// Free text; the importer only checks whether it equals Draft, ignoring case.
        /// </summary>
        public string Status { get; set; }
        [SerializeAsChild]
        public XOptional<string> Notes { get; set; }
        public XOptional<DiscountsInDocumentModel> Discounts { get; set; }
        public XOptional<DocumentTotalsModel> Totals { get; set; }
        /// <summary>
        /// Distinguishes a missing element from one present with no value; only a present, non-null
        /// date triggers Process.
        /// </summary>
        public XOptionalNullable<DateTime> ProcessedDate { get; set; }
    }

    public class PurchaseOrderLineModel
    {
        public int Index { get; set; }
        [SerializeInline]
        public PurchasedProductModel Product { get; set; }
        /// <summary>
        /// Interpreted in the product's purchase unit when the line is added.
        /// </summary>
        public decimal OrderedQuantity { get; set; }
        public XOptional<decimal> DeliveredQuantity { get; set; }
        public decimal Price { get; set; }
        public decimal DiscountRate { get; set; }
        public decimal CashDiscount { get; set; }
        public XOptional<decimal> TotalAmount { get; set; }
        [SerializeAsChild]
        public XOptional<string> Notes { get; set; }
    }

    /// <summary>
    /// Only Id is used to resolve the warehouse during import.
    /// </summary>
    public class WarehouseInDocumentModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string ZipCode { get; set; }
        public string Cif { get; set; }
        public string FiscalName { get; set; }
    }

    /// <summary>
    /// Passed whole to GetSupplierDetails; its Id is also validated against the known suppliers.
    /// </summary>
    public class SupplierInDocumentModel
    {
        public int Id { get; set; }
        public string FiscalName { get; set; }
        public string Cif { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string ZipCode { get; set; }
        public bool ApplySurcharge { get; set; }
        public XOptional<string> AccountCode { get; set; }
    }
}

/*
 * Defines the serializable models for product and menu imports, two thin importers that plug those
 * models into a shared base importer, and an exporter that turns purchase invoices into export
 * models. Optional fields are wrapped in XOptional or XOptionalNullable, so the code can tell
 * whether an element was present (IsPresent) apart from whether a present nullable value holds
 * something (HasValue). ProductImporter and MenuImporter differ only in the element name they read
 * and the error message they format; the base class does the reading and persisting.
 * PurchaseInvoiceExporter loads the invoices for one business day, orders them, and maps each one
 * using lookup delegates for suppliers and purchase orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Services;
using log4net;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    #region ' Product Models '

    /// <summary>
    /// Prices of one product or sale format in one price list, keyed by PriceListId. Each of the
    /// three prices is XOptionalNullable, so each can be absent or explicitly null independently of
    /// the others.
    /// </summary>
    public class ProductPriceModel
    {
        public int PriceListId { get; set; }
        public XOptionalNullable<decimal> MainPrice { get; set; }
        public XOptionalNullable<decimal> AddinPrice { get; set; }
        public XOptionalNullable<decimal> MenuItemPrice { get; set; }
    }

    public class ProductMenuGroupModel
    {
        public string Name { get; set; }
        public int MaxItems { get; set; }
        public int PreparationOrderId { get; set; }
        /// <summary>
        /// Written as repeated Product elements whose Id attribute carries each value, so every
        /// entry is a product id, not a position.
        /// </summary>
        [SerializeAsArray(ElementName = "Product", AttributeName = "Id")]
        public int[] Products { get; set; }
    }

    /// <summary>
    /// One storage setting per warehouse; SizeId and ColorId are optional and may both be left out.
    /// </summary>
    [SerializeAs("StorageOption")]
    public class ProductStorageOptionModel
    {
        public int WarehouseId { get; set; }
        public string Location { get; set; }
        public decimal MinStock { get; set; }
        public decimal MaxStock { get; set; }
        public XOptional<int> SizeId { get; set; }
        public XOptional<int> ColorId { get; set; }
    }

    /// <summary>
    /// Value is the barcode text; SizeId and ColorId are optional, as in the storage option model.
    /// </summary>
    [SerializeAs("Barcode")]
    public class BarcodeModel
    {
        public string Value { get; set; }
        public XOptional<int> SizeId { get; set; }
        public XOptional<int> ColorId { get; set; }
    }

    public class ProductCostPriceModel
    {
        public int WarehouseId { get; set; }
        public decimal CostPrice { get; set; }
    }

    /// <summary>
    /// Quantity is decimal rather than int, so fractional stock can be carried.
    /// </summary>
    [SerializeAs("Stock")]
    public class StockModel
    {
        public int WarehouseId { get; set; }
        public int ProductId { get; set; }
        public decimal Quantity { get; set; }
        public XOptional<int> SizeId { get; set; }
        public XOptional<int> ColorId { get; set; }
    }

	/// <summary>
	/// A sale format beyond the product's base one, listed under
	/// ProductModel.AdditionalSaleFormats. Most of its fields mirror ProductModel's and are
	/// optional in the same way.
	/// </summary>
	[SerializeAs("SaleFormat")]
	public class SaleFormatModel
	{	
		public int Id { get; set; }
		public string  Name { get; set; }
		public decimal Ratio { get; set; }
		public XOptional<string> ButtonText { get; set; }
		public XOptional<System.Drawing.Color> Color { get; set; }
		public XOptional<bool> SaleableAsMain { get; set; }
		public XOptional<bool> SaleableAsAddin { get; set; }
		public XOptional<bool> AskForAddins { get; set; }
		public XOptional<int> MinAddins { get; set; }
		public XOptional<int> MaxAddins { get; set; }
		public XOptionalNullable<int> PreparationTimeInMinutes { get; set; }
		public XOptionalNullable<int> PreparationTimeWarningMinutes { get; set; }
        /// <summary>
        /// XOptionalNullable, so an import can distinguish an omitted date from an explicit null.
        /// </summary>
        public XOptionalNullable<DateTime> DeletionDate { get; set; }

        [SerializeAsArray(ElementName = "Price")]
		public XOptional<ProductPriceModel[]> Prices { get; set; }

		/// <summary>
		/// Addin elements carry a SaleFormatId attribute, so these ints are sale format ids, not
		/// product ids.
		/// </summary>
		[SerializeAsArray(ElementName = "Addin", AttributeName = "SaleFormatId")]
		public XOptional<int[]> Addins { get; set; }

        [SerializeAsArray(ElementName = "AddinRole")]
        public XOptional<AddinRoleModel[]> AddinRoles { get; set; }
		
	}
	
	/// <summary>
	/// A product or a menu as read from the import document. Id, Name and VatId are plain values
	/// and are always read; every other scalar is optional.
	/// </summary>
	[SerializeAs("Product")]
	public class ProductModel
	{	
		public int Id { get; set; }
		public string Name { get; set; }
		public XOptional<int> BaseSaleFormatId { get; set; }
		public XOptional<string> ButtonText { get; set; }
		public XOptional<System.Drawing.Color> Color { get; set; }
		public XOptional<string>  PLU { get; set; }
		/// <summary>
		/// Nullable as well as optional, so a present but empty FamilyId differs from an omitted
		/// one.
		/// </summary>
		public XOptionalNullable<int> FamilyId { get; set; }
		public int VatId { get; set; }
		public XOptional<bool> UseAsDirectSale { get; set; }
		public XOptional<bool> SaleableAsMain { get; set; }
		public XOptional<bool> SaleableAsAddin { get; set; }
		public XOptional<bool> IsSoldByWeight { get; set; }
		public XOptional<bool> AskForPreparationNotes { get;set; }
		public XOptional<bool> AskForAddins { get; set; }
		public XOptional<bool> PrintWhenPriceIsZero { get; set; }
        
        public XOptionalNullable<int> PreparationTypeId { get; set; }

        public XOptionalNullable<int> PreparationOrderId { get; set; }

        public XOptional<decimal> CostPrice { get; set; }

		public XOptional<int> MinAddins { get; set; }
		public XOptional<int> MaxAddins { get; set; }
        public XOptional<int> Order { get; set; }
        public XOptionalNullable<int> PreparationTimeInMinutes { get; set; }
        public XOptionalNullable<int> PreparationTimeWarningMinutes { get; set; }		
        public XOptionalNullable<DateTime> DeletionDate { get; set; }		

        /// <summary>
        /// True only when the MenuGroups element is present and holds at least one group. An
        /// omitted list and an empty list both give false.
        /// </summary>
        public bool IsMenu => MenuGroups.IsPresent && MenuGroups.Value.Any();

		[SerializeAsArray(ElementName = "Size")]
		public XOptional<SizeProductModel[]> Sizes { get; set; }

		[SerializeAsArray(ElementName = "Color")]
		public XOptional<ColorProductModel[]> Colors { get; set; }
		
		[SerializeAsArray(ElementName = "Barcode")]
		public XOptional<BarcodeModel[]> Barcodes { get; set; }		

		[SerializeAsArray(ElementName = "Price")]
		public XOptional<ProductPriceModel[]> Prices { get; set; }

		/// <summary>
		/// Same encoding as SaleFormatModel.Addins: each int is a sale format id taken from the
		/// SaleFormatId attribute.
		/// </summary>
		[SerializeAsArray(ElementName = "Addin", AttributeName = "SaleFormatId")]
		public XOptional<int[]> Addins { get; set; }

        [SerializeAsArray(ElementName = "AddinRole")]
        public XOptional<AddinRoleModel[]> AddinRoles { get; set; }

        [SerializeAsArray(ElementName = "MenuGroup")]
        public XOptional<ProductMenuGroupModel[]> MenuGroups { get; set; }
		
		public XOptional<string> Tag { get; set; }		
		
		[SerializeAsArray(ElementName = "StorageOption")]
		public XOptional<ProductStorageOptionModel[]> StorageOptions { get; set; }

        [SerializeAsArray(ElementName = "SaleFormat")]
        public XOptional<SaleFormatModel[]> AdditionalSaleFormats { get; set; }

        [SerializeAsArray(ElementName = "CostPrice")]
        public XOptional<ProductCostPriceModel[]> CostPrices { get; set; }	
	}

    /// <summary>
    /// Carries only an id; SizeProductModel and ColorProductModel have the same shape.
    /// </summary>
    public class SizeProductModel
    {
        public int Id { get; set; }
    }

    public class ColorProductModel
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// A named group of addins with its own optional min and max counts, preparation type use and
    /// addition mode.
    /// </summary>
    [SerializeAs("AddinRole")]
    public class AddinRoleModel
    {
        public string Name { get; set; }
        public XOptional<string> ButtonText { get; set; }
        public XOptional<System.Drawing.Color> Color { get; set; }
        public XOptional<int> MinAddins { get; set; }
        public XOptional<int> MaxAddins { get; set; }
        public XOptional<UsePreparationType> UsePreparationType { get; set; }
        public XOptional<AddinRoleAdditionMode> AdditionMode { get; set; }

        /// <summary>
        /// The only Addins array in these models that sets IgnoreIfEmpty on its serialization
        /// attribute.
        /// </summary>
        [SerializeAsArray(ElementName = "Addin", AttributeName = "SaleFormatId", IgnoreIfEmpty = true)]
        public XOptional<int[]> Addins { get; set; }
    }

    #endregion    

    /// <summary>
    /// Reads the Products element. Validation, reading and persisting come from
    /// ProductBaseImporter; this class supplies only the element name, the error text and the sort
    /// key.
    /// </summary>
    public class ProductImporter<TDocument> : ProductBaseImporter<TDocument>
    {
        public ProductImporter(
            ILog logger,
            IDocumentValidator<TDocument> validator, 
            IModelReader<TDocument> reader,
            IDisplayOrderDAO displayOrderDao,
            IObjectPersister<ServerSettings> settingsStore,
            ICostPriceCalculatorFactory costPriceCalculatorFactory, 
            IStorageAndBarcodeSettingsFactory storageAndBarcodeSettingsFactory) : base(logger, validator, reader, displayOrderDao, settingsStore, costPriceCalculatorFactory, storageAndBarcodeSettingsFactory)
        {
        }

        protected override string ElementName => "Products";

        /// <summary>
        /// The message includes the item's Id and Name so a failing product can be found in the
        /// source document.
        /// </summary>
        protected override string FormatErrorMessage(ProductModel item) => Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_PRODUCT, item.Id, item.Name);

        /// <summary>
        /// The sort key is the deletion date when that element is present and holds a value,
        /// otherwise DateTime.MaxValue. For example, items deleted on 3 March and 1 March plus one
        /// never deleted get keys 1 March, 3 March and MaxValue in ascending order, so undeleted
        /// items tie with each other and sort after every dated one.
        /// </summary>
        protected override Func<ProductModel, object> SortExpression => new Func<ProductModel, object>(x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue ? x.DeletionDate.Value : DateTime.MaxValue);
    }

    /// <summary>
    /// Same models and base logic as ProductImporter, but it reads the Menus element and uses the
    /// menu error message.
    /// </summary>
    public class MenuImporter<TDocument> : ProductBaseImporter<TDocument>
    {
        public MenuImporter(
            ILog logger,
            IDocumentValidator<TDocument> validator, 
            IModelReader<TDocument> reader,
            IDisplayOrderDAO displayOrderDao,
            IObjectPersister<ServerSettings> settingsStore,
            ICostPriceCalculatorFactory costPriceCalculatorFactory, 
            IStorageAndBarcodeSettingsFactory storageAndBarcodeSettingsFactory) : base(logger, validator, reader, displayOrderDao, settingsStore, costPriceCalculatorFactory, storageAndBarcodeSettingsFactory)
        {
        }

        protected override string ElementName => "Menus";

        protected override string FormatErrorMessage(ProductModel item) => Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_MENU, item.Id, item.Name);

        /// <summary>
        /// Identical key to ProductImporter's; see there for how missing deletion dates are
        /// ordered.
        /// </summary>
        protected override Func<ProductModel, object> SortExpression => new Func<ProductModel, object>(x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue ? x.DeletionDate.Value : DateTime.MaxValue);
    }

    #region ' Purchase Invoice '

    public class PurchaseInvoiceExporter<TDocument> : DocumentExporter<TDocument, PurchaseInvoiceModel>
    {
        /// <summary>
        /// Source of the invoices; the two repositories below are only consulted per invoice while
        /// it is being mapped.
        /// </summary>
        private readonly CALVILIO.POS.Domain.Repositories.IPurchaseInvoiceRepository repository;
        private readonly CALVILIO.POS.Domain.Repositories.IPurchaseOrderRepository orderRepository;
        private readonly CALVILIO.POS.Domain.Repositories.ISupplierRepository supplierRepository;

        public PurchaseInvoiceExporter(
            IModelWriter<TDocument> writer,
            CALVILIO.POS.Domain.Repositories.IPurchaseInvoiceRepository repository,
            CALVILIO.POS.Domain.Repositories.IPurchaseOrderRepository orderRepository,
            CALVILIO.POS.Domain.Repositories.ISupplierRepository supplierRepository)
            : base(writer)
        {
            this.repository = repository;
            this.orderRepository = orderRepository;
            this.supplierRepository = supplierRepository;
        }

        protected override string ElementName => "PurchaseInvoices";

        /// <summary>
        /// The query is deferred: the supplier and purchase order lookups run only when the result
        /// is enumerated, once per invoice and again for each delivery note. The order is
        /// SerieName, then Number, with Id as the last tiebreak, which keeps the output order fixed
        /// when serie and number repeat.
        /// </summary>
        protected override IEnumerable<PurchaseInvoiceModel> GetItemsToExport(ExportDataParamsDTO @params)
        {
            return repository
                .FindByDate(@params.BusinessDay, @params.WorkplaceIds, @params.IncludeProcessed)
                .OrderBy(x => x.SerialNumber.SerieName)
                .ThenBy(x => x.SerialNumber.Number)
                .ThenBy(x => x.Id)
                .Select(x => ToModel(x, supplierId => supplierRepository.FindById(supplierId), purchaseOrderLineId => orderRepository.FindByLineId(purchaseOrderLineId)));
        }

        /// <summary>
        /// The supplier lookup must return a supplier for invoice.Supplier.Id, because its
        /// AccountCode is read directly; every other supplier field comes from invoice.Supplier.
        /// Both delegates are passed on to each delivery note's mapping.
        /// </summary>
        public static PurchaseInvoiceModel ToModel(CALVILIO.POS.Domain.Warehouse.PurchaseInvoice invoice, Func<int, CALVILIO.POS.Domain.Warehouse.Supplier> findSupplierById, Func<int, CALVILIO.POS.Domain.Warehouse.PurchaseOrder> findPurchaseOrerByLineId)
        {
            var supplier = findSupplierById(invoice.Supplier.Id);

            return new PurchaseInvoiceModel()
            {
                Serie = invoice.SerialNumber.SerieName,
                Number = invoice.SerialNumber.Number,
                SupplierDocumentNumber = string.IsNullOrEmpty(invoice.SupplierDocumentNumber) ? XOptionalNullable<string>.NotFound("SupplierDocumentNumber") : invoice.SupplierDocumentNumber.AsFound("SupplierDocumentNumber"),
                Supplier = invoice.Supplier.ToModel(supplier.AccountCode),
                Date = invoice.Date,
                ReceptionDate = invoice.ReceptionDate.AsFound("ReceptionDate"),
                IncomingDeliveryNotes = invoice.DeliveryNotes.Select(x => x.ToModel(findSupplierById, findPurchaseOrerByLineId)).ToArray(),
                Payments = invoice.Payments.Select(ToModel).ToArray(),
                Totals = invoice.Amount.ToModel(),
                Accounted = invoice.Accounted,
                ProcessedDate = invoice.ProcessedDate.AsFound("ProcessedDate")
            };
        }

        /// <summary>
        /// Copies the payment method's Id and Name, so the exported payment needs no further lookup
        /// to show its method.
        /// </summary>
        private static PurchaseInvoicePaymentModel ToModel(CALVILIO.POS.Domain.Warehouse.PurchaseInvoicePayment payment)
        {
            return new PurchaseInvoicePaymentModel()
            {
                Date = payment.Date,
                MethodId = payment.Method.Id,
                MethodName = payment.Method.Name,
                Amount = payment.Amount
            };
        }
    }

    #endregion
}

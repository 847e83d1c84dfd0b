/*
 * Resolves the importer and exporter sets for one document type from the Castle container. The
 * array order is the run order. IntegrationService.Import stops at the first failed importer, so
 * importers later in the list do not run. The exporters write into one shared document in the
 * listed order. Each call asks the kernel again, so whether instances are reused depends on how
 * they are registered.
 */
using Castle.MicroKernel;
using CALVILIO.POS.Bus.IntegrationServices;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class IntegrationServicesComponentFactory : IIntegrationServicesComponentFactory
    {
        private readonly IKernel kernel;

        public IntegrationServicesComponentFactory(IKernel kernel)
        {
            this.kernel = kernel;
        }

        /// <summary>
        /// Returns 27 importers, and Import runs exactly these. An importer missing from this array
        /// is never called, and moving an entry changes when its data is saved relative to the
        /// others.
        /// </summary>
        public IImporter<TDocument>[] CreateImporters<TDocument>()
        {
            return new IImporter<TDocument>[]
            {
                kernel.Resolve<ColorImporter<TDocument>>(),
                kernel.Resolve<SizeImporter<TDocument>>(),
                kernel.Resolve<VatImporter<TDocument>>(),
                kernel.Resolve<SerieImporter<TDocument>>(),
				kernel.Resolve<PriceListImporter<TDocument>>(),
                kernel.Resolve<UserImporter<TDocument>>(),
                kernel.Resolve<CustomerTypeImporter<TDocument>>(),
				kernel.Resolve<PaymentMethodImporter<TDocument>>(),
                kernel.Resolve<SaleCenterImporter<TDocument>>(),
                kernel.Resolve<PreparationTypeImporter<TDocument>>(),
				kernel.Resolve<PreparationOrderImporter<TDocument>>(),
                kernel.Resolve<WarehouseImporter<TDocument>>(),
                kernel.Resolve<FamilyImporter<TDocument>>(),
				kernel.Resolve<ProductImporter<TDocument>>(),
                kernel.Resolve<MenuImporter<TDocument>>(),
                kernel.Resolve<OfferImporter<TDocument>>(),
                kernel.Resolve<CustomerImporter<TDocument>>(),
                kernel.Resolve<PredefinedNoteImporter<TDocument>>(),
                kernel.Resolve<SalesOrderImporter<TDocument>>(),
                kernel.Resolve<DeliveryNoteImporter<TDocument>>(),
                kernel.Resolve<InvoiceImporter<TDocument>>(),
                kernel.Resolve<PurchaseOrderImporter<TDocument>>(),
                kernel.Resolve<IncomingDeliveryNoteImporter<TDocument>>(),
                kernel.Resolve<PurchaseInvoiceImporter<TDocument>>(),
                kernel.Resolve<SupplierImporter<TDocument>>(),
                kernel.Resolve<CouponImporter<TDocument>>(),
                kernel.Resolve<CustomerSpecialPriceImporter<TDocument>>()
            };
        }

        /// <summary>
        /// Returns the 22 exporters used by ExportMasterDataToString and filtered there by the
        /// requested type names. WorkplacesSummaryExporter and StockExporter have no matching
        /// importer in CreateImporters.
        /// </summary>
        public IMasterDataExporter<TDocument>[] CreateMasterExporters<TDocument>()
        {
            return new IMasterDataExporter<TDocument>[]
            {
                kernel.Resolve<ColorExporter<TDocument>>(),
                kernel.Resolve<SizeExporter<TDocument>>(),
                kernel.Resolve<WorkplacesSummaryExporter<TDocument>>(),
                kernel.Resolve<VatExporter<TDocument>>(),
                kernel.Resolve<SerieExporter<TDocument>>(),
                kernel.Resolve<PriceListExporter<TDocument>>(),
                kernel.Resolve<UserExporter<TDocument>>(),
                kernel.Resolve<PaymentMethodExporter<TDocument>>(),
                kernel.Resolve<WarehouseExporter<TDocument>>(),
                kernel.Resolve<SaleCenterExporter<TDocument>>(),
                kernel.Resolve<OfferExporter<TDocument>>(),
                kernel.Resolve<CustomerTypeExporter<TDocument>>(),
                kernel.Resolve<CustomerExporter<TDocument>>(),
                kernel.Resolve<PreparationTypeExporter<TDocument>>(),
                kernel.Resolve<PreparationOrderExporter<TDocument>>(),
                kernel.Resolve<FamilyExporter<TDocument>>(),
                kernel.Resolve<ProductExporter<TDocument>>(),
                kernel.Resolve<MenuExporter<TDocument>>(),
                kernel.Resolve<PredefinedNoteExporter<TDocument>>(),
                kernel.Resolve<StockExporter<TDocument>>(),
                kernel.Resolve<SupplierExporter<TDocument>>(),
                kernel.Resolve<CustomerSpecialPriceExporter<TDocument>>()
            };
        }

        /// <summary>
        /// Returns the nine exporters used by ExportAllToString, which also validates and filters
        /// them by type name.
        /// </summary>
        public IExporter<TDocument>[] CreateExporters<TDocument>()
        {
            return new IExporter<TDocument>[]
            {
                kernel.Resolve<CashTransactionExporter<TDocument>>(),
                kernel.Resolve<DeliveryNoteExporter<TDocument>>(),
                kernel.Resolve<SalesOrderExporter<TDocument>>(),
                kernel.Resolve<InvoiceExporter<TDocument>>(),
				kernel.Resolve<PosCloseOutExporter<TDocument>>(),
                kernel.Resolve<SystemCloseOutExporter<TDocument>>(),
                kernel.Resolve<PurchaseOrderExporter<TDocument>>(),
                kernel.Resolve<IncomingDeliveryNoteExporter<TDocument>>(),
                kernel.Resolve<PurchaseInvoiceExporter<TDocument>>()
            };
        }

        /// <summary>
        /// Returns a single exporter, used only by ExportProductImagesToString, with no type-name
        /// filtering.
        /// </summary>
        public IProductImagesExporter<TDocument> CreateProductImagesExporter<TDocument>()
        {
            return kernel.Resolve<ProductImagesExporter<TDocument>>();
        }

        /// <summary>
        /// Returns a single exporter, used only by ExportOpenedTickets, with no type-name
        /// filtering.
        /// </summary>
        public IOpenedTicketsExporter<TDocument> CreateOpenedTicketsExporter<TDocument>()
        {
            return kernel.Resolve<OpenedTicketsExporter<TDocument>>();
        }
    }
} // namespace CALVILIO.POS.Server.IntegrationServices.Impl

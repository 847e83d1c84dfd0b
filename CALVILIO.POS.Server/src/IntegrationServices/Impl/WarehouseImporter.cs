/*
 * Creates or updates warehouse records from imported warehouse models. Each model is matched to a
 * stored warehouse by Id: a missing one is created with series chosen from the global data, and an
 * existing one only changes the series the model names. Shared fields are then written for both
 * cases. Each item is flushed and evicted from the session on its own. Errors name the warehouse's
 * Id and Name, and items are processed in an order keyed by their deletion dates.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;
using log4net;
using NHibernate;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class WarehouseImporter<TDocument> : Importer<TDocument, WarehouseModel>
    {
        public WarehouseImporter(ILog logger, IDocumentValidator<TDocument> validator, IModelReader<TDocument> reader,
            IObjectPersister<ServerSettings> settingsStore)
            :base(logger, validator, reader, settingsStore)
        {
        }

        protected override string ElementName
        {
            get { return "Warehouses"; }
        }

        /// <summary>
        /// Runs on the unit of work's current session, one model per call; global supplies the
        /// series list that the series names are resolved against.
        /// </summary>
        protected override void SaveItem(WarehouseModel model, GlobalData global)
        {
            // Runs first, before the session is read or written for this item.
            AssertStockModuleIsEnabled();

            var warehouse = UnitOfWork.CurrentSession.Get<Warehouse>(model.Id);
            if (warehouse == null)
            {
                // A new warehouse takes the imported Id rather than a generated one and starts
                // with an all-empty address, so any address part the model omits stays empty after
                // SetAddress.
                warehouse = new Warehouse(model.Name, new CALVILIO.POS.Common.Restaurant.Address(String.Empty, String.Empty, String.Empty, String.Empty)).SetIdFromIntegrationServices(model.Id);
                UpdateDeletionDate(warehouse, model.DeletionDate);

                // For a new warehouse every series is always resolved: an absent name falls back
                // to the first series of that document type, so a model with no PurchaseOrderSerie
                // still gets one.
                var purchaseSerie = GetSerie(global, model.PurchaseOrderSerie, DocumentType.PurchaseOrder);
                var invoiceSerie = GetSerie(global, model.PurchaseInvoiceSerie, DocumentType.PurchaseInvoice);
                var deliveryNoteSerie = GetSerie(global, model.IncomingDeliveryNoteSerie, DocumentType.IncomingDeliveryNote);

                warehouse.PurchaseOrderSerie = purchaseSerie;
                warehouse.IncomingDeliveryNoteSerie = deliveryNoteSerie;
                warehouse.PurchaseInvoiceSerie = invoiceSerie;

                // Replicate inserts the entity under its imported Id; with
                // ReplicationMode.Exception it fails if a row with that Id already exists rather
                // than overwriting it.
                UnitOfWork.CurrentSession.Replicate(warehouse, ReplicationMode.Exception);
            }
            else
            {
                // For an existing warehouse only series named in the model are replaced; absent
                // ones keep their current values.
                model.PurchaseOrderSerie.IfPresent(serie => warehouse.PurchaseOrderSerie = GetSerie(global, model.PurchaseOrderSerie, DocumentType.PurchaseOrder));
                model.IncomingDeliveryNoteSerie.IfPresent(serie => warehouse.IncomingDeliveryNoteSerie = GetSerie(global, model.IncomingDeliveryNoteSerie, DocumentType.IncomingDeliveryNote));
                model.PurchaseInvoiceSerie.IfPresent(serie => warehouse.PurchaseInvoiceSerie = GetSerie(global, model.PurchaseInvoiceSerie, DocumentType.PurchaseInvoice));
            }

            warehouse.Name = model.Name;
            UpdateDeletionDate(warehouse, model.DeletionDate);

            // Address parts are merged: present fields overwrite, absent ones keep the current
            // value.
            SetAddress(warehouse, model);

            model.FiscalInfo.IfPresent(x => SetFiscalInfo(warehouse, x));
            model.UpdatePricePolicy.IfPresent(x => warehouse.PurchaseCostPricePolicy = x);
            model.UpdateProductionPricePolicy.IfPresent(x => warehouse.ProductionCostPricePolicy = x);
            model.UpdateTransferCostPricePolicy.IfPresent(x => warehouse.TransferCostPricePolicy = x);
            model.RestockSupplierSearchMode.IfPresent(x => warehouse.RestockSupplierSearchMode = x);

            // Flush writes this item now, so a failure surfaces for this model; Evict then
            // detaches the warehouse so the session does not keep tracking it while later items
            // are saved.
            UnitOfWork.CurrentSession.Flush();
            UnitOfWork.CurrentSession.Evict(warehouse);
        }

        /// <summary>
        /// With a name, the series must exist in global.Series and belong to documentType, or an
        /// ArgumentException is thrown. Without one, the first series of that type is used, and if
        /// none exists that also throws.
        /// </summary>
        private Serie GetSerie(GlobalData global, XOptional<String> serieModel, DocumentType documentType)
        {
            Serie serie;

            if (serieModel.IsPresent)
            {
                serie = global.Series.FirstOrDefault(x => x.Name == serieModel.Value);
                if (serie == null)
                    throw new ArgumentException("La serie '{0}' indicada para {1} no existe en Ágora.".F(serieModel.Value, documentType.GetDescription()));
                if (serie.DocumentType != documentType)
                    throw new ArgumentException("La serie '{0}' indicada para {1} está configurada como serie para {2} en Ágora.".F(serieModel.Value, documentType.GetDescription(), serie.DocumentType.GetDescription()));

                return serie;
            }

            serie = global.Series.FirstOrDefault(x => x.DocumentType == documentType);
            if (serie == null)
                throw new ArgumentException("No existe ninguna serie válida para usar como {0}".F(documentType.GetDescription()));
            return serie;
        }

        /// <summary>
        /// Builds a new Address rather than changing the current one, taking each part from the
        /// model only when it is present.
        /// </summary>
        private static void SetAddress(Warehouse warehouse, WarehouseModel item)
        {
            var street = item.Street.IsPresent ? item.Street.Value : warehouse.Address.Street;
            var city = item.City.IsPresent ? item.City.Value : warehouse.Address.City;
            var region = item.Region.IsPresent ? item.Region.Value : warehouse.Address.Region;
            var zipCode = item.ZipCode.IsPresent ? item.ZipCode.Value : warehouse.Address.ZipCode;
            warehouse.Address = new CALVILIO.POS.Common.Restaurant.Address(street, city, region, zipCode);
        }

        /// <summary>
        /// Replaces the whole fiscal info with a new object, so all three values come from the
        /// model together.
        /// </summary>
        private static void SetFiscalInfo(Warehouse warehouse, WarehouseFiscalInfoModel item)
        {
            warehouse.FiscalInfo = new WarehouseFiscalInfo
            {
                Cif = item.Cif,
                FiscalName = item.FiscalName,
                UseInDocuments = item.UseInDocuments
            };
        }

        protected override string FormatErrorMessage(WarehouseModel item)
        {
            return Localize.Text(Common.Localization.Res.Msg.MSG_ERROR_WHILE_IMPORTING_WAREHOUSE,item.Id, item.Name);
        }

        protected override Func<WarehouseModel, object> SortExpression
        {
            // Items with a present, non-null deletion date are keyed by that date; all others get
            // DateTime.MaxValue, so in an ascending order they come after every dated item.
            get { return x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue ? x.DeletionDate.Value : DateTime.MaxValue; }
        }
    }
}

/*
 * Writes the warehouse master data for the integration document. GetItemsToExport loads every
 * warehouse through the current session and maps each one: it flattens the address into separate
 * fields, gives each document serie by its name, and copies the fiscal info into a nested model.
 * The base MasterDataExporter then writes the models under the Warehouses element.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// Exports every warehouse, deleted ones included, with the fields WarehouseImporter reads.
    /// </summary>
    public class WarehouseExporter<TDocument> : MasterDataExporter<TDocument, WarehouseModel>
    {
        public WarehouseExporter(IModelWriter<TDocument> writer) : base(writer) { }

        protected override string ElementName
        {
            get { return "Warehouses"; }
        }

        protected override IEnumerable<WarehouseModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            // The query runs when List is called, and the projection runs lazily as the writer
            // enumerates. Every optional field except DeletionDate is marked found, so the
            // document always carries them. The three cost-price policies are written under the
            // Update* names, which differ from the warehouse's property names.
            return UnitOfWork.CurrentSession.QueryOver<Warehouse>()
                .List<Warehouse>()
                .Select(warehouse => new WarehouseModel
                {
                    Id = warehouse.Id,
                    Name = warehouse.Name,
                    Street = warehouse.Address.Street.AsFound("Street"),
                    City = warehouse.Address.City.AsFound("City"),
                    Region = warehouse.Address.Region.AsFound("Region"),
                    ZipCode = warehouse.Address.ZipCode.AsFound("ZipCode"),
                    DeletionDate = warehouse.DeletionDate.AsOptional("DeletionDate"),
                    PurchaseOrderSerie = warehouse.PurchaseOrderSerie.Name.AsFound("PurchaseOrderSerie"),
                    IncomingDeliveryNoteSerie = warehouse.IncomingDeliveryNoteSerie.Name.AsFound("IncomingDeliveryNoteSerie"),
                    PurchaseInvoiceSerie = warehouse.PurchaseInvoiceSerie.Name.AsFound("PurchaseInvoiceSerie"),
                    FiscalInfo = new WarehouseFiscalInfoModel
                    {
                        UseInDocuments = warehouse.FiscalInfo.UseInDocuments,
                        FiscalName = warehouse.FiscalInfo.FiscalName,
                        Cif = warehouse.FiscalInfo.Cif
                    }.AsFound("FiscalInfo"),
                    UpdatePricePolicy = warehouse.PurchaseCostPricePolicy.AsFound("UpdatePricePolicy"),
                    UpdateProductionPricePolicy = warehouse.ProductionCostPricePolicy.AsFound("UpdateProductionPricePolicy"),
                    UpdateTransferCostPricePolicy = warehouse.TransferCostPricePolicy.AsFound("UpdateTransferCostPricePolicy"),
                    RestockSupplierSearchMode = warehouse.RestockSupplierSearchMode.AsFound("RestockSupplierSearchMode")
                });
        }
    }
}

/*
 * Describes one imported warehouse. Id and Name are plain values and are always applied. Every
 * other field is optional, so an absent element can be told apart from one that is present; the
 * importer leaves the matching warehouse value unchanged when it is absent.
 */
using CALVILIO.POS.Server.Extensions;
using System;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    [SerializeAs("Warehouse")]
    public class WarehouseModel
    {
        public int Id { get; set; }
        public String Name { get; set; }
        public XOptional<String> Street { get; set; }
        public XOptional<String> City { get; set; }
        public XOptional<String> Region { get; set; }
        public XOptional<String> ZipCode { get; set; }
        /// <summary>
        /// Optional and nullable: absent, present without a value, or present with a date. Only the
        /// last case gives the item a dated sort key in the importer.
        /// </summary>
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
        /// <summary>
        /// A series is named here, not referenced by id. The name must match a series of the right
        /// document type.
        /// </summary>
        public XOptional<String> PurchaseOrderSerie { get; set; }
        public XOptional<String> IncomingDeliveryNoteSerie { get; set; }
        public XOptional<String> PurchaseInvoiceSerie { get; set; }
        public XOptional<WarehouseFiscalInfoModel> FiscalInfo { get; set; }
        public XOptional<Common.Warehouse.PurchaseCostPricePolicy> UpdatePricePolicy { get; set; }
        public XOptional<Common.Warehouse.ProductionCostPricePolicy> UpdateProductionPricePolicy { get; set; }
        public XOptional<Common.Warehouse.TransferCostPricePolicy> UpdateTransferCostPricePolicy { get; set; }
        public XOptional<Common.Warehouse.SupplierSearchMode> RestockSupplierSearchMode { get; set; }
    }


    /// <summary>
    /// When present, this replaces the warehouse's fiscal info as a whole, so every field is
    /// written even if left at its default.
    /// </summary>
    public class WarehouseFiscalInfoModel
    {
        public Boolean UseInDocuments { get; set; }
        public String FiscalName { get; set; }
        public String Cif { get; set; }
    }
}

/*
 * Turns a production DTO into a flat model for printing. FromProduction maps each line through
 * ToReportLine and passes the type, date, number and lines to the constructor. It then chains the
 * private Warehouse and WithNotes setters, each of which returns the same instance.
 * ProductionDocumentReportBuilder reads the resulting fields.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Reports
{
    /// <summary>
    /// Production document shaped for printing; the document type is set once in the constructor.
    /// </summary>
    public class ProductionDocumentReport
    {
        public DateTime Date { get; set; }
        public string DocumentNumber { get; set; }
        public string WarehouseName { get; set; }
        public string Notes { get; set; }
        public ProductionDocumentLineReport[] Items { get; set; }

        /// <summary>
        /// Only the constructor assigns this. The production builder never sends it to the layout.
        /// </summary>
        public string DocumentType { get; private set; }

        /// <summary>
        /// production.Lines and production.Warehouse are dereferenced without checks, and so are
        /// each line's Product and ProductionUnit, so any of them being null throws here.
        /// </summary>
        public static ProductionDocumentReport FromProduction(ProductionForEditionDTO production)
        {
            // Lines are materialized to an array here; Warehouse and WithNotes fill the remaining
            // fields fluently.
            return new ProductionDocumentReport(Localize.Text(Res.Doc.RDL_PRODUCTION), production.Date, production.DocumentNumber, 
                production.Lines.Select(ToReportLine).ToArray())
                .Warehouse(production.Warehouse)
                .WithNotes(production.Notes);
        }

        public ProductionDocumentReport(
            string documentType, 
            DateTime date, 
            string documentNumber,
            ProductionDocumentLineReport[] items)
        {
            Date = date;
            DocumentNumber = documentNumber;
            DocumentType = documentType;
            Items = items;
        }

        /// <summary>
        /// Requires a non-null warehouse.
        /// </summary>
        private ProductionDocumentReport Warehouse(WarehouseInListDTO warehouse)
        {
            WarehouseName = warehouse.Name;
            return this;
        }

        private ProductionDocumentReport WithNotes(string notes)
        {
            Notes = notes;
            return this;
        }

        /// <summary>
        /// A line counts as a recipe item when ParentIndex has a value. For example, when
        /// QuantityInProductionUnit is null and QuantityInStockUnit is 2.5, the quantity shown is
        /// 2.5. The unit cost comes from the product, and the total cost comes from the line
        /// itself.
        /// </summary>
        private static ProductionDocumentLineReport ToReportLine(ProductionLineForEditionDTO line)
        {
            // Ingredients have no production-unit quantity, so theirs is shown in stock units.
            return new ProductionDocumentLineReport
                       {
                           Product = line.Product.Name,
                           ProductionUnit = line.ProductionUnit.Name,
                           QuantityInProductionUnits = line.QuantityInProductionUnit ?? line.QuantityInStockUnit,
                           CostPrice = line.Product.CostPrice,
                           TotalCostPrice = line.TotalCostPrice,
                           IsRecipeItem = line.ParentIndex.HasValue,
                           ShrinkPercentage = line.ShrinkPercentage
                       };
        }
    }
}

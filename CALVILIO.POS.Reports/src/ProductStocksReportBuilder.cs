/*
 * Builds the data for the product stock report. Header values and two display flags go to the
 * report as parameters. The stock rows are filtered by the warehouses, families, categories and
 * suppliers passed to the constructor, and optionally by two stock conditions. A per-product
 * summary is then added that combines each product's rows across warehouses. GetDataSources edits
 * the DTO's rows in place before filtering, so afterwards rows without suppliers carry supplier id
 * 0.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CALVILIO.POS.Reports
{
    public class ProductStocksReportBuilder : ReportBuilder<ProductStocksReportDTO>
    {
        private readonly IEnumerable<WarehouseInListDTO> warehouses;
        private readonly IEnumerable<IProductGroupDTO> families;
        private readonly IEnumerable<IProductGroupDTO> categories;
        private readonly IEnumerable<SupplierInListDTO> suppliers;
        private readonly bool includeOnlyProductsUnderMinStock;
        private readonly bool includeOnlyProductsInStock;
        private readonly bool showProductDetails;

        public ProductStocksReportBuilder(
            Func<Stream, string, Stream> localizeReport,
            IEnumerable<WarehouseInListDTO> warehouses,
            IEnumerable<IProductGroupDTO> families,
            IEnumerable<SupplierInListDTO> suppliers,
            bool includeOnlyProductsUnderMinStock,
            bool includeOnlyProductsInStock,
            IEnumerable<IProductGroupDTO> categories,
            bool showProductDetails)
            : base(localizeReport)
        {
            this.warehouses = warehouses;
            this.families = families;
            this.suppliers = suppliers;
            this.includeOnlyProductsUnderMinStock = includeOnlyProductsUnderMinStock;
            this.includeOnlyProductsInStock = includeOnlyProductsInStock;
            this.categories = categories;
            this.showProductDetails = showProductDetails;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "ProductStocksReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(
            ProductStocksReportDTO report)
        {
            // Count enumerates the warehouse sequence. The flag reaches the report as the string
            // "True" or "False", since ReportParameter takes string values.
            var thereIsOnlyOneWarehouse = warehouses.Count() == 1;
            yield return new ReportParameter(
                "BusinessName", report.BusinessName, false);
            yield return new ReportParameter(
                "Cif", report.Cif, false);
            yield return new ReportParameter(
                "FiscalName", report.FiscalName, false);
            yield return new ReportParameter(
                "From", report.From.ToShortDateString(), false);
            yield return new ReportParameter(
                "To", report.To.ToShortDateString(), false);
            yield return new ReportParameter(
                "RPT_PRICE", Localize.Text(Res.Doc.RPT_PRICE), false);
            yield return new ReportParameter(
                "RPT_COST", Localize.Text(Res.Doc.RPT_COST), false);
            yield return new ReportParameter(
                "ThereIsOnlyOneWarehouse", thereIsOnlyOneWarehouse.ToString(), false);
            yield return new ReportParameter(
                "ShowProductDetails", showProductDetails.ToString(), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(
            ProductStocksReportDTO report)
        {
            // A selected supplier with Id 0 stands for products without a supplier. Rows with an
            // empty SupplierIds get {0} so that the supplier filter below keeps them. This changes
            // the rows of the passed DTO itself.
            if (suppliers.Any(x => x.Id == 0))
            {
                report
                    .Stocks
                    .Where(x => x.SupplierIds.Length == 0)
                    .Each(x => { x.SupplierIds = new int[] { 0 }; });
            }

            // A row is kept only if its warehouse is selected, its family and categories pass
            // IsProductGroupSelected, and at least one of its supplier ids is selected. An empty
            // selection list for any of these four removes every row.
            ProductStocksDTO[] filteredProducts = report
                .Stocks
                .ToArray()
                .Where(p => warehouses.Any(s => s.Id == p.WarehouseId))
                .Where(p => IsProductGroupSelected(
                    p.FamilyId.AsArray(),
                    families.Select(x => x.Id).ToArray()))
                .Where(p => IsProductGroupSelected(
                    GetCategoryIds(p),
                    categories.Select(x => x.Id).ToArray()))
                .Where(p => suppliers.Any(s => s.Id.IsIn(p.SupplierIds)))
                .ToArray();

            // The comparison is strict: a product with FinalStock 5 and MinStock 5 is dropped.
            if (includeOnlyProductsUnderMinStock)
            {
                filteredProducts = filteredProducts
                    .Where(x => x.FinalStock < x.MinStock)
                    .ToArray();
            }

            if (includeOnlyProductsInStock)
            {
                // Only exactly zero stock is excluded, so negative stock counts as in stock here.
                filteredProducts = filteredProducts
                    .Where(x => x.FinalStock != 0m)
                    .ToArray();
            }

            var productsArray = filteredProducts.ToArray();

            // These names are how the report template finds each dataset: the detail rows and the
            // summary built from the same filtered rows.
            yield return new ReportDataSource("ProductStocksDTO", productsArray);
            yield return new ReportDataSource(
                "ProductStocksSummary", BuildSummary(productsArray));
        }

        /// <summary>
        /// CategoryIdSummary holds a comma-separated id list. Empty pieces are skipped, so "3,,7,"
        /// gives {3, 7}. A non-numeric piece makes Convert.ToInt32 throw.
        /// </summary>
        private int[] GetCategoryIds(ProductStocksDTO product)
        {
            if (product.CategoryIdSummary == null)
                return new int[0];

            return product
                .CategoryIdSummary
                .Split(',')
                .Where(c => !string.IsNullOrEmpty(c))
                .Select(c => Convert.ToInt32(c))
                .ToArray();
        }

        /// <summary>
        /// Selected id 0 means "no group". A product with no group ids passes only when 0 is
        /// selected; otherwise it passes when any of its ids is selected. Example: actual {} with
        /// selected {0, 5} gives true, and actual {5} with selected {0} gives false.
        /// </summary>
        static bool IsProductGroupSelected(
            int[] actualProductGroupIds,
            int[] selectedProductGroupIds)
        {
            if (selectedProductGroupIds.Contains(0) && actualProductGroupIds.Length == 0)
                return true;

            return actualProductGroupIds.Any(
                x => x.IsIn(selectedProductGroupIds));
        }

        /// <summary>
        /// Rows for the same product, size and colour in different warehouses collapse into one row
        /// marked with WarehouseId -1.
        /// </summary>
        IEnumerable<ProductStocksSummary> BuildSummary(
            IEnumerable<ProductStocksDTO> filteredProducts)
        {
            return filteredProducts
                .ToArray()
                .GroupBy(x => new { x.Id, x.Name, x.SizeId, x.ColorId })
                .Select(x =>
                {
                    // Last-purchase data comes from the row that sorts last by LastPurchase.
                    var detail = x.OrderBy(p => p.LastPurchase).LastOrDefault();
                    var finalStockSum = x.Sum(i => i.FinalStock);
                    var finalStockSumWithCostPrice = x.Sum(i => i.FinalStock * i.CostPrice);
                    // The cost is the stock-weighted average cost. Rows with stock 10 at cost 2
                    // and stock 30 at cost 4 give (20 + 120) / 40 = 3.5. It is zero when either
                    // total is zero or negative, which also avoids dividing by zero.
                    decimal costPrice = finalStockSum <= decimal.Zero || finalStockSumWithCostPrice <= decimal.Zero
                        ? decimal.Zero : CALVILIO.POS.Common.Ordering.Math.Round(finalStockSumWithCostPrice / finalStockSum, 5);

                    // Family is not part of the grouping key, so it is taken from the group's
                    // first row.
                    var summary = new ProductStocksSummary
                    {
                        WarehouseId = -1,
                        WarehouseName = "Resumen",
                        CostPrice = costPrice,
                        FamilyId = x.First().FamilyId,
                        FamilyName = x.First().FamilyName,
                        Id = x.First().Id,
                        Name = x.First().Name
                    };

                    summary.LastPurchase = detail?.LastPurchase;
                    summary.LastPurchasePrice = detail == null ? 0m : detail.LastPurchasePrice;
                    // Initial stock is summed across all warehouses of the group, just like final
                    // stock.
                    summary.InitialStock = x.Sum(p => p.InitialStock);
                    summary.FinalStock = finalStockSum;
                    summary.SizeId = x.First().SizeId;
                    summary.SizeName = x.First().SizeName;
                    summary.ColorId = x.First().ColorId;
                    summary.ColorName = x.First().ColorName;

                    return summary;
                }
            );
        }
    }
}

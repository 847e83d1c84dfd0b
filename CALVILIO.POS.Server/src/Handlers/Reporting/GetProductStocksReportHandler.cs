/*
 * Produces the product stocks report by getting stock rows for the date range from the report
 * service, then keeping only rows that match the warehouses, families, categories and suppliers
 * chosen in the request, and optionally filtering by stock level. A selected id of 0 stands for
 * rows with no family, category or supplier; IsProductGroupSelected handles this for families and
 * categories, and supplier-less rows are given the supplier list {0}. The filtered rows replace
 * report.Stocks on the fetched DTO, which is then returned.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetProductStocksReportHandler : AutoCommitMessageHandler<GetProductStocksReportRequest>
    {
        private readonly IReportService service;

        public GetProductStocksReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetProductStocksReportRequest request)
        {
            var report = service.GetProductStocksReport(request.From, request.To);
            report = ApplyFilters(report, request);

            return new GetProductStocksReportResponse
            {
                Report = report
            };
        }

        private ProductStocksReportDTO ApplyFilters(ProductStocksReportDTO report, GetProductStocksReportRequest request)
        {
            if (request.Suppliers.Any(x => x.Id == 0))
            {
                // This has to run before the supplier filter below; otherwise a row with no
                // supplier could never match the selected id 0.
                report.Stocks.Where(x => x.SupplierIds.Length == 0).Each(x => x.SupplierIds = new int[] { 0 });
            }

            // A row must pass every filter, so an empty selection for warehouses, families,
            // categories or suppliers removes all rows.
            report.Stocks = report.Stocks
                .ToArray()
                .Where(p => request.Warehouses.Any(s => s.Id == p.WarehouseId))
                .Where(p => IsProductGroupSelected(p.FamilyId.AsArray(), request.Families.Select(x => x.Id).ToArray()))
                .Where(p => IsProductGroupSelected(GetCategoryIds(p), request.Categories.Select(x => x.Id).ToArray()))
                .Where(p => request.Suppliers.Any(s => s.Id.IsIn(p.SupplierIds)))
                .ToArray();

            if (request.IncludeOnlyProductsUnderMinStock)
            {
                report.Stocks = report.Stocks.Where(x => x.FinalStock < x.MinStock).ToArray();
            }

            if (request.IncludeOnlyProductsInStock)
            {
                // Keeps negative stock as well as positive; only an exact zero is dropped.
                report.Stocks = report.Stocks.Where(x => x.FinalStock != 0m).ToArray();
            }

            return report;
        }

        /// <summary>
        /// True when any of the row's ids is selected, or when the row has no ids and 0 is
        /// selected; e.g. actual [] with selected [0,4] is true, actual [2] with selected [0,4] is
        /// false.
        /// </summary>
        private static bool IsProductGroupSelected(int[] actualProductGroupIds, int[] selectedProductGroupIds)
        {
            if (selectedProductGroupIds.Contains(0) && actualProductGroupIds.Length == 0)
            {
                return true;
            }
            return actualProductGroupIds.Any(x => x.IsIn(selectedProductGroupIds));
        }

        private int[] GetCategoryIds(ProductStocksDTO product)
        {
            if (product.CategoryIdSummary == null)
            {
                return Array.Empty<int>();
            }
            // Splits the comma-separated id list and skips empty pieces, so "3,,5," gives [3,5]; a
            // non-numeric piece makes Convert.ToInt32 throw.
            return product.CategoryIdSummary.Split(',')
                .Where(c => !string.IsNullOrEmpty(c))
                .Select(c => Convert.ToInt32(c))
                .ToArray();
        }

    }
}

/*
 * Builds a product-margins-by-category report from a sales summary: the constructor fixes the
 * filter and sort options, GetParameters supplies header values, localized column captions and a
 * SortBy key, and GetDataSources filters and orders the sales rows that fill the single dataset.
 * Both overrides compare sortOrder against the same localized filter captions, so the SortBy key
 * and the row order come from the same choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
	public class ProductMarginsByCategoryReportBuilder : ReportBuilder<ProductSalesByCategoryReportDTO>
	{
		/// <summary>
		/// Holds a localized caption, not a key, so it only matches when it was produced in the
		/// same language; any other text sorts by Id in the parameters and leaves the rows in their
		/// incoming order.
		/// </summary>
		private readonly string sortOrder;
		/// <summary>
		/// Only rows whose CategoryId appears here are kept, so an empty array yields an empty
		/// report.
		/// </summary>
		private readonly int[] categoriesIds;
		private readonly bool includeSaleFormats;
		/// <summary>
		/// When false, rows with a ProductQuantity of zero are dropped before the category filter
		/// runs.
		/// </summary>
		private readonly bool includeNotSoldProducts;

		public ProductMarginsByCategoryReportBuilder(
			Func<System.IO.Stream, string, System.IO.Stream> localizeReport,
			string sortOrder,
			int[] categoriesIds,
			bool includeSaleFormats,
			bool includeNotSoldProducts
			)
			: base(localizeReport)
		{
			this.sortOrder = sortOrder;
			this.categoriesIds = categoriesIds;
			this.includeSaleFormats = includeSaleFormats;
			this.includeNotSoldProducts = includeNotSoldProducts;
		}

		protected override string GetEmbeddedResourceName()
		{
			return "ProductMarginsByCategoryReport";
		}

		protected override IEnumerable<ReportParameter> GetParameters(ProductSalesByCategoryReportDTO report)
		{
			yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
			yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
			// The dates use the current culture's short format; the third argument hides these
			// parameters from the viewer's prompt area.
			yield return new ReportParameter("From", report.From.ToShortDateString(), false);
			yield return new ReportParameter("To", report.To.ToShortDateString(), false);
			yield return new ReportParameter("RPT_TOTAL_GROSS_AMOUNT", Localize.Text(Doc.RPT_TOTAL_GROSS_AMOUNT), false);
			yield return new ReportParameter("RPT_TOTAL_COST_AMOUNT", Localize.Text(Doc.RPT_TOTAL_COST_AMOUNT), false);
			yield return new ReportParameter("RPT_TOTAL_PROFIT_AMOUNT", Localize.Text(Doc.RPT_TOTAL_PROFIT_AMOUNT), false);
			yield return new ReportParameter("RPT_MARGIN_PERCENTAGE", Localize.Text(Doc.RPT_MARGIN_PERCENTAGE), false);
			// Passed as the text "True" or "False" for the report definition to read.
			yield return new ReportParameter("ShowProductDetails", this.includeSaleFormats.ToString(), false);
			// Unmatched or null sort text falls through to the final branch and yields "Id".
			if (this.sortOrder == Localize.Text(WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_ALPHABETICAL_ORDER_FILTER))
			{
				yield return new ReportParameter("SortBy", "Name");
			}
			else if (this.sortOrder == Localize.Text(WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_UDS_FILTER))
			{
				yield return new ReportParameter("SortBy", "Quantity");
			}
			else if (this.sortOrder == Localize.Text(WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_AMOUNT_FILTER))
			{
				yield return new ReportParameter("SortBy", "Amount");
			}
			else if (this.sortOrder == Localize.Text(WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_PROFIT_FILTER))
			{
				yield return new ReportParameter("SortBy", "Profit");
			}
			else if (this.sortOrder == Localize.Text(WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_MARGINS_FILTER))
			{
				yield return new ReportParameter("SortBy", "Margin");
			}
			else
			{
				yield return new ReportParameter("SortBy", "Id");
			}
		}

		protected override IEnumerable<ReportDataSource> GetDataSources(ProductSalesByCategoryReportDTO report)
		{
			var sales = report.Sales;

			if (!this.includeNotSoldProducts)
			{
				// Remove the not sold products
				sales = sales.Where(x => x.ProductQuantity != 0).ToArray();
			}

			sales = sales.Where(sale => categoriesIds.Any(family => sale.CategoryId == family)).ToArray();

			// Alphabetical order sorts by category name first, then by product name within each
			// category.
			if (this.sortOrder == Localize.Text(WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_ALPHABETICAL_ORDER_FILTER))
			{
				sales = sales.OrderBy(x => x.CategoryName).ThenBy(x => x.ProductName).ToArray();
			}

			if (this.sortOrder == Localize.Text(WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_UDS_FILTER))
			{
				// Categories are ranked by their summed quantity, then products by their own
				// quantity inside each category; SelectMany keeps the category order. Example: A
				// has products of 5 and 1 (total 6) and B one of 4, giving A5, A1, B4.
				sales = sales.GroupBy(x => new { x.CategoryId, x.CategoryName }).Select(group => new
				{
					FamilyQuantity = group.Sum(r => r.ProductQuantity),
					Values = group
				}).OrderByDescending(x => x.FamilyQuantity).SelectMany(v => v.Values.OrderByDescending(x => x.ProductQuantity)).ToArray();
			}

			if (this.sortOrder == Localize.Text(WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_AMOUNT_FILTER))
			{
				sales = sales.GroupBy(x => new { x.CategoryId, x.CategoryName }).Select(group => new
				{
					FamilyGrossAmount = group.Sum(r => r.ProductGrossAmount),
					Values = group
				}).OrderByDescending(x => x.FamilyGrossAmount).SelectMany(v => v.Values.OrderByDescending(x => x.ProductGrossAmount)).ToArray();
			}

			if (this.sortOrder == Localize.Text(WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_PROFIT_FILTER))
			{
				// Profit is gross minus cost, so a category with gross 10 and cost 6 ranks by 4,
				// and its products by their own differences.
				sales = sales.GroupBy(x => new { x.CategoryId, x.CategoryName }).Select(group => new
				{
					CategoryProfit = group.Sum(r => r.ProductGrossAmount) - group.Sum(r => r.ProductCostAmount),
					Values = group
				}).OrderByDescending(x => x.CategoryProfit).SelectMany(v => v.Values.OrderByDescending(x => x.ProductGrossAmount - x.ProductCostAmount)).ToArray();
			}

			if (this.sortOrder == Localize.Text(WA.WA_PRODUCT_MARGINS_BY_CATEGORY_REPORT_MARGINS_FILTER))
			{
				// Categories are ranked by Margin over their summed gross and cost, not by an
				// average of product margins, then products by their own Margin value.
				sales = sales.GroupBy(x => new { x.CategoryId, x.CategoryName }).Select(group => new
				{
					CategoryMargin = Common.Ordering.Math.Margin(
									group.Sum(r => r.ProductGrossAmount),
									group.Sum(r => r.ProductCostAmount)),
					Values = group
				}).OrderByDescending(x => x.CategoryMargin).SelectMany(v => v.Values.OrderByDescending(x => Common.Ordering.Math.Margin(x.ProductGrossAmount, x.ProductCostAmount))).ToArray();
			}

			// The name must match the dataset name in the embedded report definition for the rows
			// to bind.
			yield return new ReportDataSource("ProductSalesByCategoryDTO", sales);
		}
	}
}

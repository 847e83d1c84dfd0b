/*
 * Builds the parameters and data sources for a purchase details report limited to one supplier and
 * a chosen set of warehouses, plugging into the ReportBuilder base through its overrides. The
 * constructor stores the warehouse list and the supplier. Every override re-runs the same filter,
 * so the report rows, the parameter flags and the subreport totals all see the same purchases.
 * Parameters carry the header fields, the date range, localized captions and the supplier's
 * identity. The Totals subreport receives one row per warehouse name with sums across ten tax
 * slots.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{	   
	public class PurchaseDetailsBySupplierReportBuilder : ReportBuilder<PurchaseDetailsBySupplierReportDTO>
    {				        							        			            
    	/// <summary>
    	/// Purchases are kept only if their WarehouseId matches the Id of some entry here, so an
    	/// empty list leaves no rows in the report or the totals.
    	/// </summary>
    	private readonly IEnumerable<WarehouseInListDTO> warehouses;
	    /// <summary>
	    /// Supplies both the SupplierId filter and the three supplier parameters, so the filtered
	    /// rows and the header describe the same supplier.
	    /// </summary>
	    private readonly SupplierInListDTO supplier;						
						
		/// <summary>
		/// Neither argument is checked here; problems with them surface later, when the override
		/// methods enumerate or dereference them.
		/// </summary>
		public PurchaseDetailsBySupplierReportBuilder(Func<Stream, string, Stream> localizeReport, IEnumerable<WarehouseInListDTO> warehouses, SupplierInListDTO supplier) : base(localizeReport)
		{			
			this.warehouses = warehouses;			
			this.supplier = supplier;					
			
		}
		
		protected override string GetEmbeddedResourceName()
        {
            return "PurchaseDetailsBySupplierReport";
        }
        
        protected override IEnumerable<string> GetSubreportsResources()
        {
             // A single subreport is declared, which matches GetSubreportDataSources handing out
             // one data source whatever path it is asked for.
             yield return "PurchaseDetailsBySupplierTotalsSubreport";
        }
        
		protected override IEnumerable<ReportParameter> GetParameters(PurchaseDetailsBySupplierReportDTO report)
		{			
			// The filter runs once here and the array is reused, so the warehouse count and the
			// surcharge flag are computed from the same rows.
			PurchaseDetailsBySupplierDTO[] purchases = this.GetFilteredPurchases(report.Purchases);
			
			// Counts distinct warehouse ids among the kept rows; for example, rows from warehouses
			// 3, 3 and 7 give 2, so ShowTotalSummary becomes "True".
			int warehouseCount = purchases.Select(x => x.WarehouseId).Distinct().Count();
			
			// The third argument of ReportParameter is the visibility flag, so these header values
			// are passed in but not shown as prompts.
			yield return new ReportParameter("BusinessName", report.BusinessName, false);
			yield return new ReportParameter("Cif", report.Cif, false);
			yield return new ReportParameter("FiscalName", report.FiscalName, false);			
			// ToShortDateString formats with the current culture, so the printed range follows the
			// machine's regional settings.
			yield return new ReportParameter("From", report.From.ToShortDateString(), false);
			yield return new ReportParameter("To", report.To.ToShortDateString(), false);									
			// bool.ToString yields "True" or "False", and the report definition receives that
			// text; with no rows, or rows from only one warehouse, the summary flag is "False".
			yield return new ReportParameter("ShowTotalSummary", (warehouseCount > 1).ToString());			
			// Any on an empty array is false, so a supplier with no matching purchases gets
			// "False" here.
			yield return new ReportParameter("ApplySurcharge", purchases.Any(p => p.ApplySurcharge).ToString());
			
			// Caption texts are resolved through Localize at build time, so they follow the active
			// language rather than being fixed in the report definition.
			yield return new ReportParameter("RPT_CIF", Localize.Text(Res.Doc.RPT_CIF));
	        yield return new ReportParameter("RPT_AMOUNT_SP", Localize.Text(Res.Doc.RPT_AMOUNT_SP));
	        yield return new ReportParameter("RPT_SUMMARY", Localize.Text(Res.Doc.RPT_SUMMARY));
			yield return new ReportParameter("RPT_SURCHARGE_AMOUNT", Localize.Text(Res.Doc.RPT_SURCHARGE_AMOUNT));
	        yield return new ReportParameter("RPT_CUOTA", Localize.Text(Res.Doc.RPT_CUOTA));
					
			// These values come from the supplier given to the constructor, not from the report
			// DTO.
			yield return new ReportParameter("SupplierFiscalName", this.supplier.FiscalName);
			yield return new ReportParameter("SupplierBusinessName", this.supplier.BusinessName);
			yield return new ReportParameter("SupplierCIF", this.supplier.Cif);
		}
		
		protected override IEnumerable<ReportDataSource> GetDataSources(PurchaseDetailsBySupplierReportDTO report)
		{					
			// The name "Purchases" must match a dataset name in the report definition for the rows
			// to bind.
			yield return new ReportDataSource("Purchases", this.GetFilteredPurchases(report.Purchases));
		}
		
		/// <summary>
		/// reportPath is not used, so any subreport that requests data receives the same Totals
		/// source.
		/// </summary>
		protected override IEnumerable<ReportDataSource> GetSubreportDataSources(string reportPath, PurchaseDetailsBySupplierReportDTO report)
		{			
			
			// Rows are grouped by WarehouseName. Within each group, every amount is summed over
			// distinct DocumentNumber values, taking only the first row's value per document. For
			// example, a document with three rows that each carry Tax1Gross 100 adds 100, not 300.
			// Each percentage is the Max across all rows of the group. The query is deferred, so
			// this grouping runs when the report reads the data source.
			var totalsByWarehouse = this.GetFilteredPurchases(report.Purchases).GroupBy(x => x.WarehouseName).Select(group => new TotalPurchasesByWarehouseDTO
			{
				Warehouse = group.Key,
				
				Tax1Percentage = group.Max(g => g.Tax1TaxPercentage),
				Tax1Gross = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax1Gross).Sum(),
				Tax1Tax = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax1Tax).Sum(),
				Tax1Net = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax1Net).Sum(),
				Tax1SurchargePercentage = group.Max(g => g.Tax1SurchargePercentage),
				Tax1Surcharge = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax1Surcharge).Sum(),
				
				Tax2Percentage = group.Max(g => g.Tax2TaxPercentage),
				Tax2Gross = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax2Gross).Sum(),
				Tax2Tax = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax2Tax).Sum(),
				Tax2Net = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax2Net).Sum(),
				Tax2SurchargePercentage = group.Max(g => g.Tax2SurchargePercentage),
				Tax2Surcharge = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax2Surcharge).Sum(),
				
				Tax3Percentage = group.Max(g => g.Tax3TaxPercentage),
				Tax3Gross = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax3Gross).Sum(),
				Tax3Tax = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax3Tax).Sum(),
				Tax3Net = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax3Net).Sum(),
				Tax3SurchargePercentage = group.Max(g => g.Tax3SurchargePercentage),
				Tax3Surcharge = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax3Surcharge).Sum(),
				
				Tax4Percentage = group.Max(g => g.Tax4TaxPercentage),
				Tax4Gross = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax4Gross).Sum(),
				Tax4Tax = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax4Tax).Sum(),
				Tax4Net = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax4Net).Sum(),
				Tax4SurchargePercentage = group.Max(g => g.Tax4SurchargePercentage),
				Tax4Surcharge = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax4Surcharge).Sum(),
				
				Tax5Percentage = group.Max(g => g.Tax5TaxPercentage),
				Tax5Gross = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax5Gross).Sum(),
				Tax5Tax = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax5Tax).Sum(),
				Tax5Net = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax5Net).Sum(),
				Tax5SurchargePercentage = group.Max(g => g.Tax5SurchargePercentage),
				Tax5Surcharge = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax5Surcharge).Sum(),
				
				Tax6Percentage = group.Max(g => g.Tax6TaxPercentage),
				Tax6Gross = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax6Gross).Sum(),
				Tax6Tax = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax6Tax).Sum(),
				Tax6Net = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax6Net).Sum(),
				Tax6SurchargePercentage = group.Max(g => g.Tax6SurchargePercentage),
				Tax6Surcharge = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax6Surcharge).Sum(),
				
				Tax7Percentage = group.Max(g => g.Tax7TaxPercentage),
				Tax7Gross = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax7Gross).Sum(),
				Tax7Tax = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax7Tax).Sum(),
				Tax7Net = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax7Net).Sum(),
				Tax7SurchargePercentage = group.Max(g => g.Tax7SurchargePercentage),
				Tax7Surcharge = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax7Surcharge).Sum(),
				
				Tax8Percentage = group.Max(g => g.Tax8TaxPercentage),
				Tax8Gross = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax8Gross).Sum(),
				Tax8Tax = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax8Tax).Sum(),
				Tax8Net = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax8Net).Sum(),
				Tax8SurchargePercentage = group.Max(g => g.Tax8SurchargePercentage),
				Tax8Surcharge = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax8Surcharge).Sum(),
				
				Tax9Percentage = group.Max(g => g.Tax9TaxPercentage),
				Tax9Gross = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax9Gross).Sum(),
				Tax9Tax = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax9Tax).Sum(),
				Tax9Net = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax9Net).Sum(),
				Tax9SurchargePercentage = group.Max(g => g.Tax9SurchargePercentage),
				Tax9Surcharge = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax9Surcharge).Sum(),
				
				Tax10Percentage = group.Max(g => g.Tax10TaxPercentage),
				Tax10Gross = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax10Gross).Sum(),
				Tax10Tax = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax10Tax).Sum(),
				Tax10Net = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax10Net).Sum(),
				Tax10SurchargePercentage = group.Max(g => g.Tax10SurchargePercentage),
				Tax10Surcharge = group.GroupBy(x => x.DocumentNumber).Select(x => x.First().Tax10Surcharge).Sum()
			});
			
			// totalsByWarehouse is an unevaluated LINQ query, so its sums are computed at the
			// point the report engine enumerates "Totals".
			yield return new ReportDataSource("Totals", totalsByWarehouse);
		}
		
		/// <summary>
		/// Applies both the warehouse and the supplier condition and materializes the result, so
		/// callers get a fixed array they can enumerate more than once. Each purchase scans the
		/// warehouse list.
		/// </summary>
		private PurchaseDetailsBySupplierDTO[] GetFilteredPurchases(PurchaseDetailsBySupplierDTO[] purchases)
		{
			return purchases.Where(x => this.warehouses.Any(w => w.Id == x.WarehouseId))
				.Where(x => x.SupplierId == this.supplier.Id)
	    		.ToArray();
		}
		
    }		
}

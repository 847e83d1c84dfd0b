/*
 * Selects lot rows for the LotsInStockReport definition. The constructor stores a normalized
 * product filter and the warehouse ids, and GetParameters passes the business and fiscal fields
 * plus the DTO's To date as a hidden UpTo parameter. GetDataSources keeps lots in the listed
 * warehouses and, when the filter is non-empty, those whose Product contains it.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Reporting.DTOs;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CALVILIO.POS.Reports
{
    public class LotsInStockReportBuilder : ReportBuilder
	<LotsReportDTO>
    {
        private readonly string filter;
        private readonly int[] warehouseIds;

        public LotsInStockReportBuilder(
		Func<Stream, string, Stream> localizeReport, string filter, int[] warehouseIds)
		: base(localizeReport)
        {
            // filter must not be null; trimming and lower-casing it here means a whitespace-only
            // filter ends up empty.
            this.filter = filter.Trim().ToLowerInvariant();
            this.warehouseIds = warehouseIds;
        }

		protected override string GetEmbeddedResourceName()
		{
			return "LotsInStockReport";
		}

        protected override IEnumerable<ReportParameter> GetParameters(
			LotsReportDTO report)
        {
			yield return new ReportParameter("BusinessName",
				report.BusinessName, false );
			yield return new ReportParameter("Cif",
				report.Cif, false );
			yield return new ReportParameter("FiscalName",
				report.FiscalName, false );
			// Only report.To is used; the DTO's From date is not passed to this report.
			yield return new ReportParameter("UpTo",
				report.To.ToShortDateString(), false );
        }

		protected override IEnumerable<ReportDataSource> GetDataSources(
			LotsReportDTO report)
        {
            IEnumerable<LotInReportDTO> lots = report.Lots
                .AsEnumerable()
                .Where(l => l.WarehouseId.IsIn(this.warehouseIds))
                .ToList();

            // An empty filter skips this step; otherwise both sides are compared in lower case, so
            // "milk" matches "Skim MILK".
            if (!string.IsNullOrEmpty(filter))
                lots = lots
                    .Where(x => x.Product.ToLowerInvariant().Contains(filter))
                    .ToArray();

            yield return new ReportDataSource("LotInReportDTO", lots.ToArray());
        }
    }
}

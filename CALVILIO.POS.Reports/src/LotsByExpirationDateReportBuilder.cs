/*
 * Narrows lot rows for the LotsByExpirationDateReport definition. The constructor fixes a product
 * text filter, an in-stock switch and a list of warehouse ids. GetParameters passes the DTO's
 * business, fiscal and date fields as hidden parameters. GetDataSources filters report.Lots in
 * order: by warehouse, then by stock above zero, then by product text.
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
    public class LotsByExpirationDateReportBuilder : ReportBuilder
	<LotsReportDTO>
    {
        private readonly string filter;
        private readonly bool onlyInStock;
        private readonly int[] warehouseIds;

        public LotsByExpirationDateReportBuilder(
		Func<Stream, string, Stream> localizeReport, string filter, bool onlyInStock, int[] warehouseIds)
		: base(localizeReport)
        {
            // filter must not be null. It is trimmed and lower-cased once here, so "  Milk "
            // becomes "milk", and a blank filter becomes empty and turns off the text check.
            this.filter = filter.Trim().ToLowerInvariant();
            this.onlyInStock = onlyInStock;
            this.warehouseIds = warehouseIds;
        }

		protected override string GetEmbeddedResourceName()
		{
			return "LotsByExpirationDateReport";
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
			yield return new ReportParameter("From",
				report.From.ToShortDateString(), false );
			yield return new ReportParameter("To",
				report.To.ToShortDateString(), false );
        }

		protected override IEnumerable<ReportDataSource> GetDataSources(
			LotsReportDTO report)
        {
            // Keeps only lots whose WarehouseId passes IsIn against warehouseIds, and materializes
            // the result so the later steps can reassign the list.
            var lots = report.Lots
                .AsEnumerable()
                .Where(l => l.WarehouseId.IsIn(this.warehouseIds))
                .ToList();

            // When onlyInStock is set, a FinalStock of zero or less drops the lot.
            if (this.onlyInStock)
					lots = lots.Where(
						x => x.FinalStock > 0).ToList();

					// Matching is case-insensitive because each Product is lower-cased as well:
					// "milk" matches "Skim MILK".
					if (!string.IsNullOrEmpty(filter))
						lots = lots.Where(
							x => x.Product.ToLowerInvariant().Contains(filter)).ToList();

					yield return new ReportDataSource("LotInReportDTO", lots.ToArray());
		}
	}
}

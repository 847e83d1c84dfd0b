/*
 * Supplies the DiscountsByUserAndProductReport definition with company text, the date range, a CIF
 * caption, a cash-discount caption and the discount rows; the class takes only the localization
 * delegate, which it passes to the base class.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;

namespace CALVILIO.POS.Reports
{
public class DiscountsByUserAndProductReportBuilder : ReportBuilder<DiscountsByUserAndProductReportDTO>
		{
			public DiscountsByUserAndProductReportBuilder(
				Func<Stream, string, Stream> localizeReport) : base(localizeReport)
			{
			}

			protected override string GetEmbeddedResourceName()
			{
				return  "DiscountsByUserAndProductReport";
			}

			protected override IEnumerable<ReportParameter> GetParameters(
                DiscountsByUserAndProductReportDTO report)
			{
                yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
                yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
				// From and To are hidden and formatted in the current culture.
				yield return new ReportParameter("From", report.From.ToShortDateString(), false);
				yield return new ReportParameter("To", report.To.ToShortDateString(), false);
				yield return new ReportParameter(
					"RPT_CIF",
					Localize.Text(Doc.RPT_CIF));

				// Currency.Symbol is passed to Localize.Text as an extra argument along with the
				// resource key, so the caption can carry the current currency symbol.
				yield return new ReportParameter(
					"RPT_CASH_DISCOUNT", Localize.Text(
						Doc.RPT_CASH_DISCOUNT, 
						Currency.Symbol));
			}

			protected override IEnumerable<ReportDataSource> GetDataSources(
                DiscountsByUserAndProductReportDTO report)
			{
				// Discounts go unfiltered into the DiscountsByUserAndProduct dataset.
				yield return new ReportDataSource(
					"DiscountsByUserAndProduct", report.Discounts);
			}
		}
}

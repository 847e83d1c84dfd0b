/*
 * Maps a DiscountsByUserAndTypeReportDTO onto the DiscountsByUserAndTypeReport definition: company
 * text, hidden From and To dates, two localized captions and the discount rows as a single data
 * source.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;

namespace CALVILIO.POS.Reports
{
	public class DiscountsByUserAndTypeReportBuilder : ReportBuilder
	<DiscountsByUserAndTypeReportDTO>
	{
		public DiscountsByUserAndTypeReportBuilder(
			Func<Stream, string, Stream> localizeReport) : base(localizeReport)
		{
		}

		protected override string GetEmbeddedResourceName()
		{
			return "DiscountsByUserAndTypeReport";
		}

		protected override IEnumerable<ReportParameter> GetParameters(
			DiscountsByUserAndTypeReportDTO report)
		{
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
			yield return new ReportParameter("From", report.From.ToShortDateString(), false);
			yield return new ReportParameter("To", report.To.ToShortDateString(), false);
			yield return new ReportParameter(
				"RPT_CIF",
				Localize.Text(Doc.RPT_CIF));

			// Looks up the RPT_DISCOUNTS_BY_USER_AND_TYPE_REPORT text and passes it, visible,
			// under the RPT_CASH_DISCOUNT parameter name.
			yield return new ReportParameter(
                "RPT_CASH_DISCOUNT", Localize.Text(Doc.RPT_DISCOUNTS_BY_USER_AND_TYPE_REPORT));
		}

		protected override IEnumerable<ReportDataSource> GetDataSources(
			DiscountsByUserAndTypeReportDTO report)
		{
			// Discounts are handed over whole under the DiscountsByUserAndType dataset name; this
			// builder does no filtering.
			yield return new ReportDataSource(
				"DiscountsByUserAndType", report.Discounts);
		}
	}
}

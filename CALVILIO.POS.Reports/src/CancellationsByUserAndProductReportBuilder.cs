/*
 * Supplies the CancellationsByUserAndProductReport definition with company text, the From–To
 * range, localized captions and the cancellation rows from the DTO; it has no options of its own
 * and only hands the localization delegate to the base class.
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
    public class CancellationsByUserAndProductReportBuilder : ReportBuilder
    <CancellationsByUserAndProductReportDTO>
    {
        public CancellationsByUserAndProductReportBuilder(
			Func<Stream, string, Stream> localizeReport) : base(localizeReport)
        {
		}

		protected override string GetEmbeddedResourceName()
		{
			return "CancellationsByUserAndProductReport";
		}

		protected override IEnumerable<ReportParameter> GetParameters(
			CancellationsByUserAndProductReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
			yield return new ReportParameter("From", report.From.ToShortDateString(), false);
			yield return new ReportParameter("To", report.To.ToShortDateString(), false);
			// Unlike the date parameters, these localized captions omit the visibility flag, so
			// they keep the ReportParameter default of visible.
			yield return new ReportParameter(
				"RPT_CIF",
				Localize.Text(Doc.RPT_CIF));
			yield return new ReportParameter(
				"RPT_YES",
				Localize.Text(Doc.RPT_YES));

			yield return new ReportParameter(
				"RPT_NO",
				Localize.Text(Doc.RPT_NO));
		}

		protected override IEnumerable<ReportDataSource> GetDataSources(
			CancellationsByUserAndProductReportDTO report)
		{
			// The rows go in under the dataset name CancellationsByUser, which the report
			// definition must use for them to bind.
			yield return new ReportDataSource(
				"CancellationsByUser", report.Cancellations);
		}
	}
}

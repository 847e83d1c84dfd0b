/*
 * Builds the inputs for the CancellationsByUserAndTypeReport definition: parameters for company
 * text, the date range and two localized captions, and one data source with the DTO's
 * cancellations. It carries no state beyond the localization delegate given to the base class.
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
	public class CancellationsByUserAndTypeReportBuilder : ReportBuilder
	<CancellationsByUserAndTypeReportDTO>
	{
		public CancellationsByUserAndTypeReportBuilder(
			Func<Stream, string, Stream> localizeReport) : base(localizeReport)
		{
		}

		protected override string GetEmbeddedResourceName()
		{
			return "CancellationsByUserAndTypeReport";
		}

		protected override IEnumerable<ReportParameter> GetParameters(
			CancellationsByUserAndTypeReportDTO report)
		{
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
			yield return new ReportParameter("From", report.From.ToShortDateString(), false);
			yield return new ReportParameter("To", report.To.ToShortDateString(), false);
			yield return new ReportParameter(
				"RPT_CIF",
				Localize.Text(Doc.RPT_CIF));

			// Caption looked up with the RPT_UNASIGNED_CANCELLATION_REASON key exactly as spelled,
			// and left visible since no flag is passed.
			yield return new ReportParameter(
				"RPT_UNASIGNED_CANCELLATION_REASON",
				Localize.Text(Doc.RPT_UNASIGNED_CANCELLATION_REASON));
		}

		protected override IEnumerable<ReportDataSource> GetDataSources(
			CancellationsByUserAndTypeReportDTO report)
		{
			// Uses the same CancellationsByUser dataset name as the by-product builder, though it
			// reads a different DTO type.
			yield return new ReportDataSource(
				"CancellationsByUser", report.Cancellations);
		}
	}
}

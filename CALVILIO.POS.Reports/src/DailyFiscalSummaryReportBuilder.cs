/*
 * Prepares the DailyFiscalSummaryReport definition from daily summary rows. Besides company text,
 * dates and a set of localized total, ticket and range captions, it derives two switches:
 * ShowSurcharge comes from the data itself and ShowTickets from the constructor option. Because
 * GetParameters is an iterator, the surcharge scan over Summaries runs only when the parameters
 * are enumerated.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CALVILIO.POS.Reports
{
	public class DailyFiscalSummaryReportBuilder : ReportBuilder
	<DailyFiscalSummaryReportDTO>
	{
		/// <summary>
		/// Fixed per builder instance and passed through to the report as the ShowTickets
		/// parameter.
		/// </summary>
		private readonly bool showTickets;

		public DailyFiscalSummaryReportBuilder(
			Func<Stream, string, Stream> localizeReport,
			bool showTickets) : base(localizeReport)
		{
			this.showTickets = showTickets;
		}

		protected override string GetEmbeddedResourceName()
		{
			return "DailyFiscalSummaryReport";
		}

		protected override IEnumerable<ReportParameter> GetParameters(
			DailyFiscalSummaryReportDTO report)
		{
			// Any stops at the first summary with a nonzero SurchargeAmount: surcharges of 0, 0
			// and 1.5 give "True", while all zeros or an empty Summaries give "False".
			yield return new ReportParameter(
				"ShowSurcharge",
				report.Summaries.Any(
					x => x.SurchargeAmount != 0).ToString(), false);
			yield return new ReportParameter("ShowTickets", showTickets.ToString(), false);
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
			yield return new ReportParameter("From", report.From.ToShortDateString(), false);
			yield return new ReportParameter("To", report.To.ToShortDateString(), false);
			// Every caption from here on is looked up through Localize.Text and passed hidden.
			yield return new ReportParameter(
				"RPT_TOTAL",
				Localize.Text(Doc.RPT_TOTAL), false);
			yield return new ReportParameter(
				"RPT_SURCHARGE_S",
				Localize.Text(Doc.RPT_SURCHARGE_S), false);
			yield return new ReportParameter(
				"RPT_AMOUNT_S",
				Localize.Text(Doc.RPT_AMOUNT_S), false);
			yield return new ReportParameter(
				"RPT_TOTAL_GROSS",
				Localize.Text(Doc.RPT_TOTAL_GROSS), false);
			yield return new ReportParameter(
				"RPT_TOTAL_NET",
				Localize.Text(Doc.RPT_TOTAL_NET), false);
			yield return new ReportParameter(
				"RPT_TOTAL_TAX",
				Localize.Text(Doc.RPT_TOTAL_TAX), false);
			yield return new ReportParameter(
				"RPT_TOTAL_SURCHARGE",
				Localize.Text(Doc.RPT_TOTAL_SURCHARGE), false);
			yield return new ReportParameter(
				"RPT_FIRST_TICKET",
				Localize.Text(Doc.RPT_FIRST_TICKET), false);
			yield return new ReportParameter(
				"RPT_LAST_TICKET",
				Localize.Text(Doc.RPT_LAST_TICKET), false);
			yield return new ReportParameter(
				"RPT_TOTAL_TICKETS",
				Localize.Text(Doc.RPT_TOTAL_TICKETS), false);
			yield return new ReportParameter(
				"RPT_FROM",
				Localize.Text(Doc.RPT_FROM), false);
			yield return new ReportParameter(
				"RPT_TO",
				Localize.Text(Doc.RPT_TO), false);
		}

		protected override IEnumerable<ReportDataSource> GetDataSources(
			DailyFiscalSummaryReportDTO report)
		{
			// Summaries is passed whole; the same collection also drives the ShowSurcharge check.
			yield return new ReportDataSource("DailyFiscalSummaryDTO", report.Summaries);
		}
	}
}

/*
 * Feeds the CustomerPurchasesReport definition from a CustomerPurchasesReportDTO, turning company
 * text and the date range into parameters, adding three localized column captions, and exposing
 * the purchase rows as one data source with no filtering or options.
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
	public class CustomerPurchasesReportBuilder : ReportBuilder
	<CustomerPurchasesReportDTO>
	{
		public CustomerPurchasesReportBuilder(
			Func<Stream, string, Stream> localizeReport) : base(localizeReport)
		{
		}

        protected override string GetEmbeddedResourceName()
        {
         return "CustomerPurchasesReport";
        }
        

		protected override IEnumerable<ReportParameter> GetParameters(
			CustomerPurchasesReportDTO report)
		{
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
			yield return new ReportParameter("From", report.From.ToShortDateString(), false);
			yield return new ReportParameter("To", report.To.ToShortDateString(), false);

			// The ticket count, gross and net captions are all passed as hidden parameters, so a
			// viewer shows none of them in its parameter area.
			yield return new ReportParameter(
				"RPT_NUMBER_OF_TICKETS",
				Localize.Text(Doc.RPT_NUMBER_OF_TICKETS),false);

			yield return new ReportParameter(
				"RPT_GROSS_AMOUNT",
				Localize.Text(Doc.RPT_GROSS_AMOUNT), false);

			yield return new ReportParameter(
				"RPT_NET_AMOUNT",
				Localize.Text(Doc.RPT_NET_AMOUNT), false);
		}

		protected override IEnumerable<ReportDataSource> GetDataSources(
			CustomerPurchasesReportDTO report)
		{
			// report.Purchases is handed over directly under the CustomerPurchasesDTO dataset
			// name.
			yield return new ReportDataSource(
				"CustomerPurchasesDTO", report.Purchases);
		}
	}
}

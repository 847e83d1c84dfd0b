/*
 * Maps a CashTransactionsReportDTO onto the CashTransactionsReport definition: company text, the
 * From and To dates as hidden parameters, one localized quantity caption, and the cash transaction
 * rows as the only data source.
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
    public class CashTransactionsReportBuilder : ReportBuilder
    <CashTransactionsReportDTO>
    {
        public CashTransactionsReportBuilder(
		Func<Stream, string, Stream> localizeReport) : base(localizeReport)
        {
		}

        protected override string GetEmbeddedResourceName()
		{
			return "CashTransactionsReport";
		}

		protected override IEnumerable<ReportParameter> GetParameters(
			CashTransactionsReportDTO report)
		{
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
			// Dates are rendered with ToShortDateString, so their format follows the current
			// culture of the thread building the report.
			yield return new ReportParameter("From", report.From.ToShortDateString(), false);
			yield return new ReportParameter("To", report.To.ToShortDateString(), false);
			yield return new ReportParameter(
				"RPT_QUANTITY",
				Localize.Text(Doc.RPT_QUANTITY));
		}

		protected override IEnumerable<ReportDataSource> GetDataSources(
			CashTransactionsReportDTO report)
		{
			// The dataset is named CashTransactionDTO, after the row type, and receives
			// CashTransactions as is, without filtering.
			yield return new ReportDataSource(
				"CashTransactionDTO", report.CashTransactions);
		}
    }
}

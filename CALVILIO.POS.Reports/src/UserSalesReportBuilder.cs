/*
 * Supplies the user sales report to the shared report builder: the embedded report name, the
 * company header and date range, and one data source for the sales rows. Most of the parameters
 * are localized captions. They are resolved through Localize.Text only when the parameter sequence
 * is enumerated, so they follow whatever language is active at that point rather than at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class UserSalesReportBuilder : ReportBuilder<UserSalesReportDTO>
    {
        public UserSalesReportBuilder(Func<Stream, string, Stream> localizeReport)
            : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "UserSalesReport";
        }

        /// <summary>
        /// Each parameter name here must match one declared in the embedded report definition,
        /// because LocalReport rejects parameters that the report does not declare. Adding a
        /// caption therefore means adding it both here and in the report.
        /// </summary>
        protected override IEnumerable<ReportParameter> GetParameters(UserSalesReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            // Unlike the dates, these captions use the two-argument constructor, so they keep the
            // default visibility instead of being hidden from the prompt area.
            yield return new ReportParameter("RPT_NUMBER_OF_STANDARD_REFUNDS", Localize.Text(Res.Doc.RPT_NUMBER_OF_STANDARD_REFUNDS));
            yield return new ReportParameter("RPT_NUMBER_OF_STANDARD_INVOICES", Localize.Text(Res.Doc.RPT_NUMBER_OF_STANDARD_INVOICES));
            yield return new ReportParameter("RPT_NUMBER_OF_INCOMES", Localize.Text(Res.Doc.RPT_NUMBER_OF_INCOMES));
            yield return new ReportParameter("RPT_INCOMES", Localize.Text(Res.Doc.RPT_INCOMES));
            yield return new ReportParameter("RPT_EXPENSES", Localize.Text(Res.Doc.RPT_EXPENSES));
            yield return new ReportParameter("RPT_NUMBER_OF_EXPENSES", Localize.Text(Res.Doc.RPT_NUMBER_OF_EXPENSES));
            yield return new ReportParameter("RPT_NUMBER_OF_CANCELLATIONS_S", Localize.Text(Res.Doc.RPT_NUMBER_OF_CANCELLATIONS_S));
            yield return new ReportParameter("RPT_GROSS_AMOUNT_CANCELLATIONS_S", Localize.Text(Res.Doc.RPT_GROSS_AMOUNT_CANCELLATIONS_S));
            yield return new ReportParameter("RPT_NET_AMOUNT_CANCELLATIONS_S", Localize.Text(Res.Doc.RPT_NET_AMOUNT_CANCELLATIONS_S));
            yield return new ReportParameter("RPT_GROSS_AMOUNT_SALES_S", Localize.Text(Res.Doc.RPT_GROSS_AMOUNT_SALES_S));
            yield return new ReportParameter("RPT_NET_AMOUNT_SALES_S", Localize.Text(Res.Doc.RPT_NET_AMOUNT_SALES_S));
            yield return new ReportParameter("RPT_NUMBER_OF_DELIVERY_NOTES", Localize.Text(Res.Doc.RPT_NUMBER_OF_DELIVERY_NOTES));
            yield return new ReportParameter("RPT_NUMBER_OF_BASIC_REFUNDS", Localize.Text(Res.Doc.RPT_NUMBER_OF_BASIC_REFUNDS));
            yield return new ReportParameter("RPT_NUMBER_OF_BASIC_INVOICES", Localize.Text(Res.Doc.RPT_NUMBER_OF_BASIC_INVOICES));
            yield return new ReportParameter("RPT_DELIVERY_NOTES", Localize.Text(Res.Doc.RPT_DELIVERY_NOTES));
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(UserSalesReportDTO report)
        {
            // The name UserSalesDTO must equal the dataset name in the report definition, or the
            // rows will not bind.
            yield return new ReportDataSource("UserSalesDTO", report.Sales);
        }
    }
}

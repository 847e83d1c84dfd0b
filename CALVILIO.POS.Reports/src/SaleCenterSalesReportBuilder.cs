/*
 * Feeds the sale-center sales report with its layout resource name, company and date-range
 * parameters, a long list of localized column and caption labels, and the Sales collection as its
 * single data source. Both methods are iterators, so the labels are looked up through
 * Localize.Text only when the caller enumerates them, in the order written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    /// <summary>
    /// Holds no state of its own; everything comes from the DTO passed to each call.
    /// </summary>
    public class SaleCenterSalesReportBuilder : ReportBuilder<SaleCenterSalesReportDTO>
    {
        public SaleCenterSalesReportBuilder(Func<Stream, string, Stream> localizeReport)
            : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "SaleCenterSalesReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(SaleCenterSalesReportDTO report)
        {
            // The company fields use the two-argument constructor, so they keep the library's
            // default visible flag, unlike the dates below.
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // Short dates in the current culture, marked not visible so the viewer shows no prompt
            // for them.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            // Each label pairs a report parameter name with text from Localize.Text. The text is
            // resolved when this line is reached during enumeration, so it follows the language
            // active at that moment.
            yield return new ReportParameter(
                "RPT_NUMBER_OF_BASIC_INVOICES", Localize.Text(Res.Doc.RPT_NUMBER_OF_BASIC_INVOICES));
            yield return new ReportParameter(
                "RPT_NUMBER_OF_STANDARD_INVOICES", Localize.Text(Res.Doc.RPT_NUMBER_OF_STANDARD_INVOICES));
            yield return new ReportParameter(
                "RPT_GROSS_AMOUNT_SALES_S", Localize.Text(Res.Doc.RPT_GROSS_AMOUNT_SALES_S));
            yield return new ReportParameter(
                "RPT_NET_AMOUNT_SALES_S", Localize.Text(Res.Doc.RPT_NET_AMOUNT_SALES_S));
            yield return new ReportParameter(
                "RPT_NUMBER_OF_CANCELLATIONS_S", Localize.Text(Res.Doc.RPT_NUMBER_OF_CANCELLATIONS_S));
            // The parameter name and the resource key are spelled differently here. The report
            // sees only the parameter name, so changing it changes which report parameter receives
            // the text.
            yield return new ReportParameter(
                "RPT_GROSS_AMOUNT_CANCELATIONS_S", Localize.Text(Res.Doc.RPT_GROSS_AMOUNT_CANCELLATIONS_S));
            yield return new ReportParameter(
                "RPT_NET_AMOUNT_CANCELLATIONS_S", Localize.Text(Res.Doc.RPT_NET_AMOUNT_CANCELLATIONS_S));
            yield return new ReportParameter(
                "RPT_TOTAL_COMPANIONS", Localize.Text(Res.Doc.RPT_TOTAL_COMPANIONS));
            yield return new ReportParameter(
                "RPT_AVG_TABLE_COMPANIONS_PER_TICKET", Localize.Text(Res.Doc.RPT_AVG_TABLE_COMPANIONS_PER_TICKET));
            yield return new ReportParameter(
                "RPT_NUMBER_OF_DELIVERY_NOTES", Localize.Text(Res.Doc.RPT_NUMBER_OF_DELIVERY_NOTES));
            yield return new ReportParameter(
                "RPT_NUMBER_OF_BASIC_REFUNDS", Localize.Text(Res.Doc.RPT_NUMBER_OF_BASIC_REFUNDS));
            yield return new ReportParameter(
                "RPT_NUMBER_OF_STANDARD_REFUNDS", Localize.Text(Res.Doc.RPT_NUMBER_OF_STANDARD_REFUNDS));
            yield return new ReportParameter(
                "RPT_REFUNDS", Localize.Text(Res.Doc.RPT_REFUNDS));
            yield return new ReportParameter(
                "RPT_STANDARD_REFUNDS", Localize.Text(Res.Doc.RPT_STANDARD_REFUNDS));
            yield return new ReportParameter(
                "RPT_BASIC_INVOICES", Localize.Text(Res.Doc.RPT_BASIC_INVOICES));
            yield return new ReportParameter(
                "RPT_NUMBER_OF_REFUNDS", Localize.Text(Res.Doc.RPT_NUMBER_OF_REFUNDS));
            yield return new ReportParameter(
                "RPT_DELIVERY_NOTES", Localize.Text(Res.Doc.RPT_DELIVERY_NOTES));
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(SaleCenterSalesReportDTO report)
        {
            // Sales is passed through as is, with no filtering or ordering.
            yield return new ReportDataSource("SaleCenterSalesDTO", report.Sales);
        }
    }
}

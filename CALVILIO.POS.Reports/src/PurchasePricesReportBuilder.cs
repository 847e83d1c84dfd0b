/*
 * Turns a PurchasePricesReportDTO into the parameters and data source of the PurchasePricesReport
 * definition: the date range, the business name, the supplier's fiscal name, business name and
 * CIF, and the supplier purchase rows.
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
    public class PurchasePricesReportBuilder : ReportBuilder
    <PurchasePricesReportDTO>
    {
        /// <summary>
        /// Needs only the localization delegate, which goes straight to the base class.
        /// </summary>
        public PurchasePricesReportBuilder(
        Func<Stream, string, Stream> localizeReport) : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "PurchasePricesReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(
            PurchasePricesReportDTO report)
        {
            // Only the dates are hidden; the business and supplier fields keep the ReportParameter
            // default of visible.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new ReportParameter("BusinessName", report.BusinessName);
            yield return new ReportParameter("SupplierFiscalName", report.SupplierFiscalName);
            yield return new ReportParameter("SupplierBusinessName", report.SupplierBusinessName);
            yield return new ReportParameter("SupplierCIF", report.SupplierCIF);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(
            PurchasePricesReportDTO report)
        {
            // SupplierPurchases is bound unfiltered to the PurchasePrices dataset.
            yield return new ReportDataSource(
                "PurchasePrices", report.SupplierPurchases);
        }
    }
}

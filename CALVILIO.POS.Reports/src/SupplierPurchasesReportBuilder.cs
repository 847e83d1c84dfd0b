/*
 * Feeds the supplier purchases report, limited to the suppliers handed in at construction. A
 * private helper filters purchases by supplier id, and both the parameter method and the data
 * source method call it, each time afresh. The parameters add totals computed from the filtered
 * rows, plus a count label whose text depends on whether incoming delivery note data is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class SupplierPurchasesReportBuilder : ReportBuilder<SupplierPurchasesReportDTO>
    {
        private readonly bool useIncomingDeliveryNoteData;

        /// <summary>
        /// Only purchases whose SupplierId equals some Id in this list are reported; an empty list
        /// yields no rows and zero totals.
        /// </summary>
        private readonly IEnumerable<SupplierInListDTO> suppliers;

        public SupplierPurchasesReportBuilder(
            Func<Stream, string, Stream> localizeReport,
            IEnumerable<SupplierInListDTO> suppliers,
            bool useIncomingDeliveryNoteData)
            : base(localizeReport)
        {
            this.suppliers = suppliers;
            this.useIncomingDeliveryNoteData = useIncomingDeliveryNoteData;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "SupplierPurchasesReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(SupplierPurchasesReportDTO report)
        {
            // Totals take one row per supplier: for each SupplierId only the first row's counts
            // and amounts are counted. So two rows for supplier 7 with gross 100 and 50 add 100 to
            // the total, while the data source below still binds both rows.
            var grouped = GetFilteredPurchases(report).GroupBy(x => x.SupplierId).Select(g => new
            {
                SupplierId = g.Key,
                InvoiceCount = g.First().InvoiceCount,
                GrossPurchases = g.First().GrossPurchases,
                NetPurchases = g.First().NetPurchases,
            }).ToList();

            var totalGrossPurchases = grouped.Sum(t => t.GrossPurchases);
            var totalNetPurchases = grouped.Sum(t => t.NetPurchases); 
            var totalInvoiceCount = grouped.Sum(t => t.InvoiceCount);

            // The totals above are computed on the first enumeration step, before any parameter is
            // yielded.
            yield return new ReportParameter("BusinessName", report.BusinessName, false);
            yield return new ReportParameter("Cif", report.Cif, false);
            yield return new ReportParameter("FiscalName", report.FiscalName, false);
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            // Sums are turned into text with the current culture's default number format.
            yield return new ReportParameter("TotalInvoiceCount", totalInvoiceCount.ToString(), false);
            yield return new ReportParameter("TotalGrossPurchases", totalGrossPurchases.ToString(), false);
            yield return new ReportParameter("TotalNetPurchases", totalNetPurchases.ToString(), false);
            // Only the label text switches with useIncomingDeliveryNoteData; the parameter name
            // and the summed InvoiceCount stay the same.
            yield return new ReportParameter(
                "RPT_NUMBER_OF_INVOICES",
                useIncomingDeliveryNoteData ?
                Localize.Text(Res.Doc.RPT_NUMBER_OF_INCOMING_DELIVERY_NOTES) :
                Localize.Text(Res.Doc.RPT_NUMBER_OF_INVOICES),
                false);
            yield return new ReportParameter(
                "RPT_TOTAL_GROSS", Localize.Text(Res.Doc.RPT_TOTAL_GROSS), false);
            yield return new ReportParameter(
                "RPT_TOTAL_NET", Localize.Text(Res.Doc.RPT_TOTAL_NET), false);
            yield return new ReportParameter(
                "RPT_CIF", Localize.Text(Res.Doc.RPT_CIF), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(SupplierPurchasesReportDTO report)
        {
            yield return new ReportDataSource(
                "SupplierPurchasesDTO", this.GetFilteredPurchases(report));
        }

        private SupplierPurchasesDTO[] GetFilteredPurchases(SupplierPurchasesReportDTO report)
        {
            // The supplier list is scanned once per purchase, so the cost grows with purchases
            // times suppliers.
            return report.Purchases.Where(
                purchase => this.suppliers.Any(supplier => purchase.SupplierId == supplier.Id)).ToArray();
        }
    }
}

/*
 * Builds the warehouse document report for ReportViewer by overriding the hooks of ReportBuilder:
 * it names the embedded report definition, turns a WarehouseDocumentReport into string parameters,
 * and supplies its line items as the single data source. Company, supplier, totals, localized
 * captions and flags are sent as fixed parameters. The per-rate tax breakdown is sent as numbered
 * parameter groups padded to five slots, so the report always receives the same set of names.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using Microsoft.Reporting.WinForms;
using System.Collections.Generic;
using System.IO;
using System;

namespace CALVILIO.POS.Reports
{
    public class WarehouseDocumentReportBuilder : ReportBuilder<WarehouseDocumentReport>
    {
        /// <summary>
        /// The localizing function, which maps a report stream and a string to another stream, is
        /// only handed to the base class.
        /// </summary>
        public WarehouseDocumentReportBuilder(Func<Stream, string, Stream> localizeReport)
            : base(localizeReport)
        {
            
        }

        /// <summary>
        /// This builder turns the base class's default-parameter option off.
        /// </summary>
        protected override bool IncludeDefaultParameters => false;

        /// <summary>
        /// The returned name identifies which embedded report definition this builder loads.
        /// </summary>
        protected override string GetEmbeddedResourceName()
        {
            return "WarehouseDocument";
        }

        protected override IEnumerable<ReportParameter> GetParameters(WarehouseDocumentReport report)
        {
            // Every value is converted to a string because ReportParameter takes string values,
            // and the third argument false marks each parameter as not visible in the viewer's
            // parameter area. In the date format, the slashes are replaced by the current
            // culture's date separator. F2 gives exactly two decimals, so 12.5 becomes "12.50".
            var reportParameters = new List<ReportParameter>(
                new ReportParameter[]
                {
                    new ReportParameter("CompanyFiscalName", report.CompanyFiscalName, false),
                    new ReportParameter("CompanyStreet", report.CompanyStreet, false),
                    new ReportParameter("CompanyCity", report.CompanyCity, false),
                    new ReportParameter("CompanyZipCode", report.CompanyZipCode, false),
                    new ReportParameter("CompanyCif", report.CompanyCif, false),
                    new ReportParameter("DocumentNumber", report.DocumentNumber, false),
                    new ReportParameter("Date", report.Date.ToString("dd/MM/yyyy"), false),
                    new ReportParameter("SupplierFiscalName", report.SupplierFiscalName, false),
                    new ReportParameter("SupplierContactName", report.SupplierContactName, false),
                    new ReportParameter("SupplierCif", report.SupplierCif, false),
                    new ReportParameter("SupplierStreet", report.SupplierStreet, false),
                    new ReportParameter("SupplierCity", report.SupplierCity, false),
                    new ReportParameter("SupplierZipCode", report.SupplierZipCode, false),
                    new ReportParameter("TotalGross", report.TotalGross.ToString("F2"), false),
                    new ReportParameter("TotalTax", report.TotalTax.ToString("F2"), false),
                    new ReportParameter("TotalSurcharge", report.TotalSurcharge.ToString("F2"), false),
                    new ReportParameter("TotalNet", report.TotalNet.ToString("F2"), false),
                    new ReportParameter("Currency", Currency.Symbol, false),
                    new ReportParameter("TotalCashDiscount", Currency.ToCurrencyNoSymbolString(report.TotalCashDiscount), false),
                    new ReportParameter("TotalDiscountPercentage", report.TotalDiscountPercentage.ToString("F2"), false),
                    new ReportParameter("RDL_DISCOUNT_S", Localize.Text(Res.Doc.RDL_DISCOUNT_S), false),
                    new ReportParameter("RDL_TOTAL", Localize.Text(Res.Doc.RDL_TOTAL), false),
                    new ReportParameter("RDL_SURCHARGE_RATE_XS", Localize.Text(Res.Doc.RDL_SURCHARGE_RATE_XS), false),
                    new ReportParameter("RDL_TAX_AMOUNT", Localize.Text(Res.Doc.RDL_TAX_AMOUNT), false),
                    new ReportParameter("RDL_PURCHASE_UNIT_PRICE", Localize.Text(Res.Doc.RDL_PURCHASE_UNIT_PRICE), false),
                    new ReportParameter("RDL_QUANTITY_PER_PURCHASE_UNIT", Localize.Text(Res.Doc.RDL_QUANTITY_PER_PURCHASE_UNIT), false),
                    new ReportParameter("ApplySurcharge", report.ApplySurcharge.ToString(), false),
                    new ReportParameter("Notes", report.Notes, false),
                    new ReportParameter("RDL_INCOMING_DELIVERY_NOTE", Localize.Text(Res.Doc.RDL_INCOMING_DELIVERY_NOTE), false),
                    new ReportParameter("DocumentType", report.DocumentType, false),
                    new ReportParameter("Status", report.Status, false),
                    new ReportParameter("HidePrices", report.HidePrices.ToString(), false),
                });
                            
            // Each tax rate fills one numbered slot: Vat{i} holds the rate and its gross, tax and
            // net amounts, and Surcharge{i} holds the surcharge rate and amount.
            var vats = report.NonZeroTaxes;
            for (int i = 0; i < vats.Length; i++)
            {
                // F3 prints three decimals before the percent sign, so a rate of 21 becomes
                // "21.000%". The "0.00###" amounts keep at least two and at most five decimals, so
                // 12.5 gives "12.50" and 1.234567 gives "1.23457".
                reportParameters.Add(new ReportParameter($"Vat{i}Percentage", vats[i].VatPercentage.ToString("F3") + "%", false));
                reportParameters.Add(new ReportParameter($"Vat{i}Gross", vats[i].Gross.ToString("0.00###"), false));
                reportParameters.Add(new ReportParameter($"Vat{i}Tax", vats[i].Tax.ToString("0.00###"), false));
                reportParameters.Add(new ReportParameter($"Vat{i}Net", vats[i].Net.ToString("0.00###"), false));
                reportParameters.Add(new ReportParameter($"Surcharge{i}Percentage", vats[i].SurchargePercentage.ToString("F3") + "%", false));
                reportParameters.Add(new ReportParameter($"Surcharge{i}", vats[i].Surcharge.ToString("0.00###"), false));
            }
            // The remaining slots up to index 4 get empty strings, so the report still receives
            // every numbered name. With two rates, slots 0 and 1 hold values and slots 2 to 4 are
            // blank.
            for (int i = vats.Length; i < 5; i++)
            {
                reportParameters.Add(new ReportParameter($"Vat{i}Percentage", "", false));
                reportParameters.Add(new ReportParameter($"Vat{i}Gross", "", false));
                reportParameters.Add(new ReportParameter($"Vat{i}Tax", "", false));
                reportParameters.Add(new ReportParameter($"Vat{i}Net", "", false));
                reportParameters.Add(new ReportParameter($"Surcharge{i}Percentage", "", false));
                reportParameters.Add(new ReportParameter($"Surcharge{i}", "", false));
            }
            return reportParameters;
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(WarehouseDocumentReport report)
        {
            // The data source name must match the dataset name in the report definition, or
            // ReportViewer cannot bind the line items.
            yield return new ReportDataSource("WarehouseDocumentLineReport", report.Items);
        }
    }
}

/*
 * Feeds the menu sales report its header, a hidden date range, menu totals and the sales rows,
 * plus a flag that shows or hides products. The totals are computed here from the rows rather than
 * taken from the DTO. The rows themselves go to the report unchanged.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CALVILIO.POS.Reports
{
    public class MenuSalesReportBuilder : ReportBuilder<MenuSalesReportDTO>
    {
        private readonly bool showMenuDetails;

        public MenuSalesReportBuilder(Func<Stream, string, Stream> localizeReport, bool showMenuDetails) : base(localizeReport)
        {
            this.showMenuDetails = showMenuDetails;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "MenuSalesReport";
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportParameter> GetParameters(MenuSalesReportDTO report)
        {
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("To", report.To.ToShortDateString(), false);

            // Rows are grouped by menu format id and name, and only the first row of each group is
            // kept. A menu spread over three rows with MenuQuantity 2 therefore adds 2 to the
            // total, not 6.
            var menuSales = report.Sales.GroupBy(x => new { x.MenuSaleFormatId, x.MenuSaleFormatName }).Select(x => x.First()).ToArray();

            // Totals are formatted with the current culture, and an empty Sales list gives 0 for
            // each.
            yield return new Microsoft.Reporting.WinForms.ReportParameter("TotalMenuQuantity", menuSales.Sum(x => x.MenuQuantity).ToString(), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("TotalMenuGrossAmount", menuSales.Sum(x => x.MenuGrossAmount).ToString(), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("TotalMenuNetAmount", menuSales.Sum(x => x.MenuNetAmount).ToString(), false);
            yield return new Microsoft.Reporting.WinForms.ReportParameter("ShowProducts", showMenuDetails.ToString(), false);
        }

        protected override IEnumerable<Microsoft.Reporting.WinForms.ReportDataSource> GetDataSources(MenuSalesReportDTO report)
        {
            yield return new Microsoft.Reporting.WinForms.ReportDataSource("MenuSales", report.Sales);
        }
    }
}

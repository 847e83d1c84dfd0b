/*
 * Feeds the sale-center sales-by-time-frame report with a layout resource name, header and label
 * parameters, and one data source. That data source's rows are reordered by a sorter, using the
 * time frame name given at construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class SaleCenterSalesByTimeFrameReportBuilder : ReportBuilder<SaleCenterSalesByTimeFrameReportDTO>
    {
        private readonly string timeFrameName;

        public SaleCenterSalesByTimeFrameReportBuilder(Func<Stream, string, Stream> localizeReport, string timeFrameName)
            : base(localizeReport)
        {
            this.timeFrameName = timeFrameName;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "SaleCenterSalesByTimeFrameReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(SaleCenterSalesByTimeFrameReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // Short date in the current culture, passed with visible set to false so the viewer
            // shows no prompt for it.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new ReportParameter("RPT_AMOUNT", Localize.Text(Res.Doc.RPT_AMOUNT));
            yield return new ReportParameter("RPT_TICKETS", Localize.Text(Res.Doc.RPT_TICKETS));
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(SaleCenterSalesByTimeFrameReportDTO report)
        {
            // Builds a sorter over Sales with the TimeFrameName and InvoiceCount selectors and
            // sorts with the stored time frame name. ToArray runs the sort once, when this
            // iterator is enumerated, and binds a fixed array.
            var sorted = CollectionSorter.ForDescendingProperty(report.Sales, x => x.TimeFrameName, x => x.InvoiceCount).Sort(timeFrameName).ToArray();
            yield return new ReportDataSource("SaleCenterSalesByTimeFrameDTO", sorted);
        }
    }
}

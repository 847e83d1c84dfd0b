/*
 * Builds the user sales by time frame report, whose rows are reordered by CollectionSorter before
 * they are bound. The time frame name given at construction is stored and used only as the
 * argument to Sort. The header parameters and the localized ticket and amount captions are yielded
 * the same way as in the other report builders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;
using Microsoft.Reporting.WinForms;

namespace CALVILIO.POS.Reports
{
    public class UserSalesByTimeFrameReportBuilder : ReportBuilder<UserSalesByTimeFrameReportDTO>
    {
        private readonly string timeFrameName;

        public UserSalesByTimeFrameReportBuilder(Func<Stream, string, Stream> localizeReport, string timeFrameName)
            : base(localizeReport)
        {
            this.timeFrameName = timeFrameName;
        }

        protected override string GetEmbeddedResourceName()
        {
            return "UserSalesByTimeFrameReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(UserSalesByTimeFrameReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new ReportParameter("RPT_TICKETS", Localize.Text(Res.Doc.RPT_TICKETS));
            yield return new ReportParameter("RPT_AMOUNT", Localize.Text(Res.Doc.RPT_AMOUNT));
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(UserSalesByTimeFrameReportDTO report)
        {
            // Because this method is an iterator, the sort runs only when the data sources are
            // enumerated. ToArray then fixes the sorted rows, so the data source holds a
            // materialized array rather than a deferred query.
            var sales = CollectionSorter
                .ForDescendingProperty(report.Sales, x => x.TimeFrameName, x => x.InvoiceCount)
                .Sort(timeFrameName)
                .ToArray();

            yield return new ReportDataSource("UserSalesByTimeFrameDTO", sales);
        }
    }
}

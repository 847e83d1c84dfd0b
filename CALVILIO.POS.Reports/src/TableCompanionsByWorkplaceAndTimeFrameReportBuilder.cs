/*
 * Supplies the TableCompanionsByWorkplaceAndTimeFrameReport definition with company text, the From
 * and To dates and the DTO's sales rows. It adds no localized captions and keeps no options, so
 * its output depends only on the DTO passed in.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;

namespace CALVILIO.POS.Reports
{
    public class TableCompanionsByWorkplaceAndTimeFrameReportBuilder : ReportBuilder
    <TableCompanionsByWorkplaceAndTimeFrameReportDTO>
    {
        public TableCompanionsByWorkplaceAndTimeFrameReportBuilder(
            Func<Stream, string, Stream> localizeReport) : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "TableCompanionsByWorkplaceAndTimeFrameReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(
            TableCompanionsByWorkplaceAndTimeFrameReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // Dates are hidden and formatted with ToShortDateString under the current culture.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(
            TableCompanionsByWorkplaceAndTimeFrameReportDTO report)
        {
            // The dataset is named TableCompanionsByTimeFrameDTO and receives report.Sales
            // unchanged.
            yield return new ReportDataSource(
                "TableCompanionsByTimeFrameDTO", report.Sales);
        }
    }
}

/*
 * Feeds the table-companions-by-sale-center report with company and date-range parameters and one
 * localized label. It also supplies two data sources from the same DTO: the per-sale-center rows
 * and the average rows.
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
    public class TableCompanionsBySaleCenterReportBuilder : ReportBuilder<TableCompanionsBySaleCenterReportDTO>
    {
        public TableCompanionsBySaleCenterReportBuilder(Func<Stream, string, Stream> localizeReport)
            : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "TableCompanionsBySaleCenterReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(TableCompanionsBySaleCenterReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // Short dates in the current culture, marked not visible; the label and the company
            // fields keep the default.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new ReportParameter("RPT_TABLE_COMPANIONS", Localize.Text(Res.Doc.RPT_TABLE_COMPANIONS));
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(
            TableCompanionsBySaleCenterReportDTO report)
        {
            // Both collections are bound unchanged, and each ReportDataSource name must match a
            // dataset of that name in the report layout. The two names therefore cannot be
            // swapped.
            yield return new ReportDataSource("TableCompanionsBySaleCenterDTO", report.Sales);
            yield return new ReportDataSource("TableCompanionsAvgBySaleCenterDTO", report.TableCompanionsAvg);
        }
    }
}

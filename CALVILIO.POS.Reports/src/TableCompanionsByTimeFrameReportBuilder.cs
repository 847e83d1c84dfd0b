/*
 * Feeds the table-companions-by-time-frame report in the same shape as the sale-center version:
 * company and date-range parameters, one localized label, and the Sales and TableCompanionsAvg
 * collections as two separate data sources.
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
    public class TableCompanionsByTimeFrameReportBuilder : ReportBuilder<TableCompanionsByTimeFrameReportDTO>
    {
        public TableCompanionsByTimeFrameReportBuilder(Func<Stream, string, Stream> localizeReport)
            : base(localizeReport)
        {
        }

        protected override string GetEmbeddedResourceName()
        {
            return "TableCompanionsByTimeFrameReport";
        }

        protected override IEnumerable<ReportParameter> GetParameters(TableCompanionsByTimeFrameReportDTO report)
        {
            yield return new ReportParameter("CompanyDescription", report.CompanyDescription);
            yield return new ReportParameter("CompanyDetails", report.CompanyDetails);
            // Short dates in the current culture with visible set to false; the other parameters
            // keep the default.
            yield return new ReportParameter("From", report.From.ToShortDateString(), false);
            yield return new ReportParameter("To", report.To.ToShortDateString(), false);
            yield return new ReportParameter("RPT_TABLE_COMPANIONS", Localize.Text(Res.Doc.RPT_TABLE_COMPANIONS));
        }

        protected override IEnumerable<ReportDataSource> GetDataSources(TableCompanionsByTimeFrameReportDTO report)
        {
            // Each ReportDataSource name must match a dataset in the report layout, so a rename
            // here has to be mirrored there. Both collections are passed unchanged.
            yield return new ReportDataSource("TableCompanionsByTimeFrameDTO", report.Sales);
            yield return new ReportDataSource("TableCompanionsAvgByTimeFrameDTO", report.TableCompanionsAvg);
        }
    }
}

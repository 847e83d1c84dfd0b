/*
 * Returns a summary of global sales as a file. Process reads the same global sales data that the
 * full global-sales handler uses, and only the builder differs, so the summary is shaped entirely
 * during export.
 */
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    /// <summary>
    /// Handles the global sales summary file report request. The report service and report
    /// localizer are supplied through the constructor.
    /// </summary>
    public class GetGlobalSalesSummaryFileReportHandler : AutoCommitMessageHandler<GetGlobalSalesSummaryFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetGlobalSalesSummaryFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetGlobalSalesSummaryFileReportRequest request)
        {
            // This call is identical to the one in the full global-sales handler (dates plus
            // PosGroupsIds). The difference between the summary and the full report therefore lies
            // only in the builder below.
            var report = service.GetGlobalSalesReport(request.From, request.To, request.PosGroupsIds);

            // GlobalSalesSummaryReportBuilder receives only the Localize delegate. ExportTo then
            // turns the shared report data into the summary file for the requested FileType.
            return new GetGlobalSalesSummaryFileReportResponse { Report = new GlobalSalesSummaryReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}

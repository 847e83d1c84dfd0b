/*
 * Answers a tips by user request with an exported file. The report service gathers data for the
 * date range and POS group ids, and a tips builder renders it in the requested file type.
 */
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq.Expressions;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    /// <summary>
    /// Produces the tips-per-user file. It relies only on the report service and localizer, both
    /// assigned once at construction.
    /// </summary>
    public class GetTipsByUserFileReportHandler : AutoCommitMessageHandler<GetTipsByUserFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetTipsByUserFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetTipsByUserFileReportRequest request)
        {
            // No delivery-note or time frame option exists here; only the dates and POS group ids
            // narrow the query.
            var report = service.GetTipsByUserReport(request.From, request.To, request.PosGroupsIds);

            // Localization reaches the builder as the localizer's Localize delegate.
            return new GetTipsByUserFileReportResponse { Report = new TipsByUserReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}

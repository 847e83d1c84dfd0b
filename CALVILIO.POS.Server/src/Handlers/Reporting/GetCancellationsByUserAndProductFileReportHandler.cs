/*
 * Builds a downloadable cancellations report grouped by user and product. Process fetches the data
 * from the report service, then exports it in the requested file type through a new builder. The
 * exported result travels back to the caller as the response's Report.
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
    /// Handles the cancellations by user and product file report request. The report service and
    /// report localizer are supplied through the constructor.
    /// </summary>
    public class GetCancellationsByUserAndProductFileReportHandler : AutoCommitMessageHandler<GetCancellationsByUserAndProductFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetCancellationsByUserAndProductFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetCancellationsByUserAndProductFileReportRequest request)
        {
            // Date range, CategoryIds and PosGroupsIds all go to the service here. The builder
            // receives no filter, so a new filter for this report has to be added to this call or
            // passed to the builder explicitly.
            var report = service.GetCancellationsByUserAndProductReport(request.From, request.To, request.CategoryIds, request.PosGroupsIds);

            // The localizer's Localize method becomes a delegate bound to the injected instance,
            // and a new builder exists only for this one export. ExportTo gets both the file type
            // and the fetched data, and its return value is stored directly in Report.
            return new GetCancellationsByUserAndProductFileReportResponse { Report = new CancellationsByUserAndProductReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}

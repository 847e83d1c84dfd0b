/*
 * Produces the invitations-by-business-day report as a file. Process fetches invitation data from
 * the report service for a date range and POS groups, then exports it through a builder. The
 * request's detail flag controls the builder's output.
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
    /// Handles the invitations by business day file report request. The report service and report
    /// localizer are supplied through the constructor.
    /// </summary>
    public class GetInvitationsByBusinessDayFileReportHandler : AutoCommitMessageHandler<GetInvitationsByBusinessDayFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetInvitationsByBusinessDayFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetInvitationsByBusinessDayFileReportRequest request)
        {
            // The service query uses only From, To and PosGroupsIds. The grouping named by the
            // builder is not passed in here, so whatever arrangement appears in the file is
            // produced by the builder from this data.
            var report = service.GetInvitationsByUserReport(request.From, request.To, request.PosGroupsIds);

            // ShowProductDetails goes to the builder and not to the service, so switching it
            // changes the exported file without changing the fetched data.
            return new GetInvitationsByBusinessDayFileReportResponse { Report = new InvitationsByBusinessDayReportBuilder(localizer.Localize, request.ShowProductDetails).ExportTo(request.FileType, report) };
        }
    }
}

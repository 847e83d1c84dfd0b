/*
 * Answers a tickets by sale center request with an exported file. Report data for the date range,
 * POS group ids and delivery-note flag comes from the report service. A tickets builder renders
 * that data in the requested file type.
 */
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq.Expressions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    /// <summary>
    /// Builds the tickets file grouped by sale center. The service and localizer are set once in
    /// the constructor and never reassigned afterwards.
    /// </summary>
    public class GetTicketsBySaleCenterFileReportHandler : AutoCommitMessageHandler<GetTicketsBySaleCenterFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetTicketsBySaleCenterFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetTicketsBySaleCenterFileReportRequest request)
        {
            // The query runs before the builder is created, so an exception from the service
            // propagates out of Process before any builder is made.
            var report = service.GetTableCompanionsBySaleCenterReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // The builder receives only the localize delegate; the request's file type picks the
            // output format.
            return new GetTicketsBySaleCenterFileReportResponse { Report = new TicketsBySaleCenterReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}

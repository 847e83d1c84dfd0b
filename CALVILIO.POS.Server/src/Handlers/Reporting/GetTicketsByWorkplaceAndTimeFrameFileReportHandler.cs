/*
 * Answers a tickets by workplace and time frame request with an exported file. Report data is
 * fetched from the report service with the dates, the time frame group, the POS group ids and the
 * delivery-note flag. A builder then renders it in the requested file type.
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
    /// Builds the tickets file filtered by workplace and time frame. The constructor stores both
    /// collaborators in read-only fields, which are never swapped later.
    /// </summary>
    public class GetTicketsByWorkplaceAndTimeFrameFileReportHandler : AutoCommitMessageHandler<GetTicketsByWorkplaceAndTimeFrameFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetTicketsByWorkplaceAndTimeFrameFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetTicketsByWorkplaceAndTimeFrameFileReportRequest request)
        {
            // PosGroupsIds and TimeFrameGroupId are passed through as they arrive; any filtering
            // by them happens inside the service call.
            var report = service.GetTableCompanionsByWorkplaceAndTimeFrameReport(request.From, request.To, request.TimeFrameGroupId, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // The exported result is wrapped as the response's Report.
            return new GetTicketsByWorkplaceAndTimeFrameFileReportResponse { Report = new TicketsByWorkplaceAndTimeFrameReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}

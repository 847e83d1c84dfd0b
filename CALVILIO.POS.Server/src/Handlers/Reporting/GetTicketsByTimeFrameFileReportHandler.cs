/*
 * Answers a tickets by time frame request with an exported file. The report service returns data
 * for the dates, the time frame group, the POS group ids and the delivery-note flag, and a tickets
 * builder renders it.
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
    /// Builds the tickets file for a time frame. Its report service and localizer arrive through
    /// the constructor and stay fixed.
    /// </summary>
    public class GetTicketsByTimeFrameFileReportHandler : AutoCommitMessageHandler<GetTicketsByTimeFrameFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        /// <summary>
        /// Both arguments are kept as given, with no null checks.
        /// </summary>
        public GetTicketsByTimeFrameFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetTicketsByTimeFrameFileReportRequest request)
        {
            var report = service.GetTicketsByTimeFrameReport(request.From, request.To, request.TimeFrameGroupId, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // This builder takes no option beyond the localize delegate; ExportTo writes the data
            // in request.FileType and its result becomes the response's Report.
            return new GetTicketsByTimeFrameFileReportResponse { Report = new TicketsByTimeFrameReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}

/*
 * Answers a table companions by time frame request with an exported file. The service query takes
 * the dates, the time frame group, the POS group ids and the delivery-note flag. A builder renders
 * the query's result in the chosen file type.
 */
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq.Expressions;
using CALVILIO.POS.Bus.Reporting.Messages;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    /// <summary>
    /// Produces the table companions file over a time frame. It depends only on the report service
    /// and localizer passed to its constructor.
    /// </summary>
    public class GetTableCompanionsByTimeFrameFileReportHandler : AutoCommitMessageHandler<GetTableCompanionsByTimeFrameFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetTableCompanionsByTimeFrameFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetTableCompanionsByTimeFrameFileReportRequest request)
        {
            // Request fields go to the service unchanged; no date or id validation happens in this
            // handler.
            var report = service.GetTableCompanionsByTimeFrameReport(request.From, request.To, request.TimeFrameGroupId, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // The rendered report is the only content set on the response.
            return new GetTableCompanionsByTimeFrameFileReportResponse { Report = new TableCompanionsByTimeFrameReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}

/*
 * Handles a daily fiscal summary request. It passes the From and To bounds and the selected POS
 * group ids to the report service and wraps the returned report in the response, adding no checks
 * or changes of its own.
 */
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetDailyFiscalSummaryFileReportHandler : AutoCommitMessageHandler<GetDailyFiscalSummaryReportRequest>
    {
        private readonly IReportService service;

        public GetDailyFiscalSummaryFileReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetDailyFiscalSummaryReportRequest request)
        {
            var report = service.GetDailyFiscalSummaryReport(request.From, request.To, request.PosGroupsIds);

            return new GetDailyFiscalSummaryReportResponse {Report = report};
        }
    }
}

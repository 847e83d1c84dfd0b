/*
 * Returns the views stored for one report, looked up by report id through the report view DAO,
 * without further filtering.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetReportViewsHandler : AutoCommitMessageHandler<GetReportViewsRequest>
    {
        private readonly IReportViewDAO dao;

        public GetReportViewsHandler(IReportViewDAO dao)
        {
            this.dao = dao;
        }

        protected override AbstractMessage Process(GetReportViewsRequest request)
        {
            return new GetReportViewsResponse
            {
                Views = dao.FindByReport(request.ReportId)
            };
        }
    }
}

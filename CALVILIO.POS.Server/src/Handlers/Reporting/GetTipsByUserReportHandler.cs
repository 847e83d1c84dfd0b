/*
 * Returns the tips by user report for the request's date range and POS groups. The report service
 * builds it, and the response carries it unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetTipsByUserReportHandler : AutoCommitMessageHandler<GetTipsByUserReportRequest>
    {
        private readonly IReportService service;

        public GetTipsByUserReportHandler(IReportService service) : base()
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetTipsByUserReportRequest request)
        {
            return new GetTipsByUserReportResponse { Report =  service.GetTipsByUserReport(request.From, request.To, request.PosGroupsIds) };
        }
    }
}

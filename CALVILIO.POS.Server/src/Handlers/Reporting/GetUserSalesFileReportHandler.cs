/*
 * Returns the user sales report for a date range and a set of POS groups. The report service does
 * all the work, and the handler only copies the request fields into the call.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Services;
using log4net;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetUserSalesFileReportHandler : AutoCommitMessageHandler<GetUserSalesFileReportRequest>
    {
        private readonly IReportService service;

        public GetUserSalesFileReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetUserSalesFileReportRequest request)
        {
            return new GetUserSalesFileReportResponse
            {
                Report = service.GetUserSalesReport(request.From, request.To, request.PosGroupsIds),
            };
        }
    }
}

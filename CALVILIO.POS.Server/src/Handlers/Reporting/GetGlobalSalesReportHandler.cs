/*
 * Handles a global sales request. The report service builds the report from the request's From and
 * To bounds and POS group ids, and the handler returns it unchanged.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetGlobalSalesReportHandler : AutoCommitMessageHandler<GetGlobalSalesReportRequest>
    {
        private readonly IReportService service;

        public GetGlobalSalesReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetGlobalSalesReportRequest request)
        {
            var report = service.GetGlobalSalesReport(request.From, request.To, request.PosGroupsIds);
            
            return new GetGlobalSalesReportResponse {Report = report};
        }
    }
}

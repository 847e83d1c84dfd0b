/*
 * Returns the sale center sales report for the request's date range and POS groups. The request
 * fields go straight to the report service, and the result is wrapped in the response without
 * further changes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetSaleCenterSalesFileReportHandler : AutoCommitMessageHandler<GetSaleCenterSalesFileReportRequest>
    {
        private readonly IReportService service;

        public GetSaleCenterSalesFileReportHandler(IReportService service) : base()
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetSaleCenterSalesFileReportRequest request)
        {
            return new GetSaleCenterSalesFileReportResponse { Report = service.GetSaleCenterSalesReport(request.From, request.To, request.PosGroupsIds) };
        }
    }
}

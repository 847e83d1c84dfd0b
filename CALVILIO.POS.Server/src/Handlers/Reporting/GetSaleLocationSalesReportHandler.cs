/*
 * Returns the sale location sales report for the request's date range and POS groups. The report
 * service builds it, and this handler passes it back in the response unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetSaleLocationSalesReportHandler : AutoCommitMessageHandler<GetSaleLocationSalesReportRequest>
    {
        private readonly IReportService service;

        public GetSaleLocationSalesReportHandler(IReportService service) : base()
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetSaleLocationSalesReportRequest request)
        {
            return new GetSaleLocationSalesReportResponse { Report = service.GetSaleLocationSalesReport(request.From, request.To, request.PosGroupsIds) };
        }
    }
}

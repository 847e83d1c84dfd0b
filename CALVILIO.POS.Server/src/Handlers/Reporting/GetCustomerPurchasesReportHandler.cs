/*
 * Answers a customer purchases report request by handing its date range and POS group ids to the
 * report service and wrapping the report it returns in the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetCustomerPurchasesReportHandler : AutoCommitMessageHandler<GetCustomerPurchasesReportRequest>
{
    private readonly IReportService service;

    public GetCustomerPurchasesReportHandler(IReportService service)
    {
        this.service = service;
    }

    protected override AbstractMessage Process(GetCustomerPurchasesReportRequest request)
    {
        // The service's report is passed through unchanged; no category filter applies to this
        // report.
        return new GetCustomerPurchasesReportResponse
        {
            Report = service.GetCustomerPurchasesReport(request.From, request.To, request.PosGroupsIds)
        };
    }
}

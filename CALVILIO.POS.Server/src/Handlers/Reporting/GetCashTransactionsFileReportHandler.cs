/*
 * Answers a cash transactions report request by passing its date range and POS group ids to the
 * report service and returning the resulting report in the response message.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetCashTransactionsFileReportHandler : AutoCommitMessageHandler<GetCashTransactionsReportRequest>
{
    private readonly IReportService service;

    public GetCashTransactionsFileReportHandler(IReportService service)
    {
        this.service = service;
    }

    protected override AbstractMessage Process(GetCashTransactionsReportRequest request)
    {
        // Only the date range and POS groups reach the service; unlike the cancellation reports,
        // no category ids are passed.
        return new GetCashTransactionsReportResponse
        {
            Report = service.GetCashTransactionsReport(request.From, request.To, request.PosGroupsIds)
        };
    }
}

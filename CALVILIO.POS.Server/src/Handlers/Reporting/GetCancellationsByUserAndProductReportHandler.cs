/*
 * Answers a cancellations-by-user-and-product report request: Process hands the request's date
 * range, category ids and POS group ids to the report service and wraps the returned report in the
 * matching response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetCancellationsByUserAndProductReportHandler
    : AutoCommitMessageHandler<GetCancellationsByUserAndProductReportRequest>
{
    private readonly IReportService service;

    public GetCancellationsByUserAndProductReportHandler(IReportService service)
    {
        this.service = service;
    }

    protected override AbstractMessage Process(GetCancellationsByUserAndProductReportRequest request)
    {
        // Same filters as the by-user-and-type handler, but the service call builds the
        // per-product breakdown; the result is not altered here.
        return new GetCancellationsByUserAndProductReportResponse
        {
            Report = service.GetCancellationsByUserAndProductReport(request.From, request.To, request.CategoryIds, request.PosGroupsIds)
        };
    }
}

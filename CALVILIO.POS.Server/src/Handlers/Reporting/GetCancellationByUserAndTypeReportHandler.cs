/*
 * Answers a cancellations-by-user-and-type report request: Process forwards the request's date
 * range, category ids and POS group ids to the report service and wraps the returned report in the
 * matching response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetCancellationByUserAndTypeReportHandler
    : AutoCommitMessageHandler<GetCancellationsByUserAndTypeReportRequest>
{
    private readonly IReportService service;

    public GetCancellationByUserAndTypeReportHandler(IReportService service)
    {
        this.service = service;
    }

    protected override AbstractMessage Process(GetCancellationsByUserAndTypeReportRequest request)
    {
        // The service's report is returned as is, with no filtering or reshaping in this handler.
        return new GetCancellationsByUserAndTypeReportResponse
        {
            Report = service.GetCancellationsByUserAndTypeReport(request.From, request.To, request.CategoryIds, request.PosGroupsIds)
        };
    }
}

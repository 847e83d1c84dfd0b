/*
 * Answers a product preparation time report request by passing its period and POS group ids
 * straight to the report service and returning the result unchanged in the response, with no
 * filtering or sorting.
 */
namespace CALVILIO.POS.Server.Handlers.Reporting;

using Bus.Common.Messages;
using Bus.Reporting.Messages;
using Handlers.Common;
using Server.Services;



public class GetProductPreparationTimeFileReportHandler : AutoCommitMessageHandler<GetProductPreparationTimeFileReportRequest>
{
    private readonly IReportService service;

    public GetProductPreparationTimeFileReportHandler(IReportService service)
    {
        this.service = service;
    }

    protected override AbstractMessage Process(GetProductPreparationTimeFileReportRequest request)
    {
        return new GetProductPreparationTimeFileReportResponse
        {
            Report = service.GetProductPreparationTimeReport(request.From, request.To, request.PosGroupsIds)
        };
    }
}

/*
 * Passes the requested date range and POS group ids unchanged to the report service and returns
 * its report; no workplace lookup or sender check happens here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetWorkplaceSalesReportHandler(IReportService service) : AutoCommitMessageHandler<GetWorkplaceSalesReportRequest>
{
    protected override AbstractMessage Process(GetWorkplaceSalesReportRequest request)
    {
        // Any narrowing by POS group happens inside the service call, not in this handler.
        var report = service.GetWorkplaceSalesReport(request.From, request.To, request.PosGroupsIds);

        return new GetWorkplaceSalesReportResponse
        {
            Report = report
        };
    }
}

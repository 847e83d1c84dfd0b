/*
 * Passes the request's date range and POS group ids straight to the report service for the
 * per-month-across-years invoice report. The report goes back in the response with no filtering
 * here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetInvoicesPerMonthThroughYearsReportHandler(IReportService service) : AutoCommitMessageHandler<GetInvoicesPerMonthThroughYearsReportRequest>
{
    protected override AbstractMessage Process(GetInvoicesPerMonthThroughYearsReportRequest request)
    {
        return new GetInvoicesPerMonthThroughYearsReportResponse()
        {
            Report = service.GetInvoicesPerMonthThroughYearsReport(request.From, request.To, request.PosGroupsIds),
        };
    }
}

/*
 * Returns the major-group sales report unchanged. The report service builds it from the request's
 * date range, POS group ids and the flag saying whether delivery notes are included.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetMajorGroupSalesReportHandler(IReportService service) : AutoCommitMessageHandler<GetMajorGroupSalesReportRequest>
{
    protected override AbstractMessage Process(GetMajorGroupSalesReportRequest request)
    {
        return new GetMajorGroupSalesReportResponse()
        {
            Report = service.GetMajorGroupSalesReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes)
        };
    }
}

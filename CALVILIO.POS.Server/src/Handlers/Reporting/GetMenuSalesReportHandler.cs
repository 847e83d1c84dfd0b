/*
 * Hands the request's date range, POS group ids and delivery-note flag to the report service for
 * the menu sales report. The response returns that report unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetMenuSalesReportHandler(IReportService service) : AutoCommitMessageHandler<GetMenuSalesReportRequest>
{
    protected override AbstractMessage Process(GetMenuSalesReportRequest request)
    {
        var report = service.GetMenuSalesReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes);
        
        return new GetMenuSalesReportResponse()
        {
            Report = report
        };
    }
}

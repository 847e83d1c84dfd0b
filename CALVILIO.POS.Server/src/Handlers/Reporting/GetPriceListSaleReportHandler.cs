/*
 * Hands the date range and POS group ids to the report service for the price-list sales report.
 * The response returns that report unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetPriceListSaleReportHandler(IReportService service) : AutoCommitMessageHandler<GetPriceListSaleReportRequest>

{
    protected override AbstractMessage Process(GetPriceListSaleReportRequest request)
    {
        return new GetPriceListSaleReportResponse()
        {
            Report = service.GetPriceListSalesReport(request.From, request.To, request.PosGroupsIds)
        };
    }
}

/*
 * Returns the payment-method sales report that the report service builds for the request's date
 * range and POS group ids, with no further filtering.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetPaymentMethodSalesReportHandler(IReportService service) : AutoCommitMessageHandler<GetPaymentMethodSalesReportRequest>
{
    protected override AbstractMessage Process(GetPaymentMethodSalesReportRequest request)
    {
        return new GetPaymentMethodSalesReportResponse()
        {
            Report = service.GetPaymentMethodSalesReport(request.From, request.To, request.PosGroupsIds)
        };
    }
}

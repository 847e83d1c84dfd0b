/*
 * Fetches the purchase prices report in a single service call, passing the date range, the
 * supplier's id, the warehouse ids and the two option flags directly to the report service; the
 * result is returned without further filtering.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetPurchasePricesReportHandler : AutoCommitMessageHandler<GetPurchasePricesReportRequest>
    {
        private readonly IReportService service;

        public GetPurchasePricesReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetPurchasePricesReportRequest request)
        {
            // request.Supplier has to be non-null here, because its Id is read directly.
            return new GetPurchasePricesReportResponse
            {
                Report = service.GetPurchasePricesReport(request.From, request.To, request.Supplier.Id, request.Warehouses.Select(x => x.Id).ToArray(), request.UseDeliveryNotesAsPurchaseDataOrigin, request.IncludeProductsWithoutPurchases)
            };
        }
    }
}

/*
 * Returns the supplier purchases report for a date range. It narrows the request's selected
 * warehouses and suppliers down to their ids and passes them, along with the
 * incoming-delivery-note flag, to the report service.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetSupplierPurchasesReportHandler : AutoCommitMessageHandler<GetSupplierPurchasesReportRequest>
    {
        private readonly IReportService service;

        public GetSupplierPurchasesReportHandler(IReportService service) : base()
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetSupplierPurchasesReportRequest request)
        {
            var response = new GetSupplierPurchasesReportResponse();
            // Only the Id of each selected warehouse and supplier reaches the service. An empty
            // selection passes an empty array, and null lists would throw in Select.
            response.Report = service.GetSupplierPurchasesReport(
                request.From,
                request.To,
                request.Warehouses.Select(x => x.Id).ToArray(),
                request.UseIncomingDeliveryNotes,
                request.Suppliers.Select(x => x.Id).ToArray()
            );
            return response;
        }
    }
}

/*
 * Returns purchase details for one supplier: the report service receives only the date range, and
 * ApplyFilter then keeps purchases that are in a requested warehouse and come from the requested
 * supplier, replacing the DTO's Purchases array.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetPurchaseDetailsBySupplierReportHandler : AutoCommitMessageHandler<GetPurchaseDetailsBySupplierReportRequest>
    {
        private readonly IReportService service;

        public GetPurchaseDetailsBySupplierReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetPurchaseDetailsBySupplierReportRequest request)
        {
            var report = service.GetPurchaseDetailsBySupplierReport(request.From, request.To);
            return new GetPurchaseDetailsBySupplierReportResponse
            {
                Report = ApplyFilter(report, request)
            };
        }

        private Bus.Reporting.DTOs.PurchaseDetailsBySupplierReportDTO ApplyFilter(Bus.Reporting.DTOs.PurchaseDetailsBySupplierReportDTO report, GetPurchaseDetailsBySupplierReportRequest request)
        {
            // Both conditions must hold, so an empty Warehouses list yields no rows;
            // request.Supplier is dereferenced for every row and so must not be null.
            report.Purchases = report.Purchases
                .Where(x => request.Warehouses.Any(w => w.Id == x.WarehouseId))
                .Where(x => x.SupplierId == request.Supplier.Id)
                .ToArray();

            return report;
        }
    }
}

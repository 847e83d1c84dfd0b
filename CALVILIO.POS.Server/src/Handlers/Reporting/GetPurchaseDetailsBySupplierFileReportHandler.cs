/*
 * Exports purchase details for a supplier as a file. Process fetches purchase details for a date
 * range, and a builder given the request's warehouses and supplier exports them. The supplier and
 * warehouse choice is therefore applied during export, not in the query.
 */
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    /// <summary>
    /// Handles the purchase details by supplier file report request. The report service and report
    /// localizer are both supplied through the constructor and kept.
    /// </summary>
    public class GetPurchaseDetailsBySupplierFileReportHandler : AutoCommitMessageHandler<GetPurchaseDetailsBySupplierFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetPurchaseDetailsBySupplierFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetPurchaseDetailsBySupplierFileReportRequest request)
        {
            // The service receives just From and To. Neither the supplier nor the warehouses are
            // part of this call.
            var report = service.GetPurchaseDetailsBySupplierReport(request.From, request.To);

            // Warehouses and Supplier are passed to the builder as the request holds them, not
            // reduced to ids as the purchase-prices handler does. The builder is responsible for
            // whatever narrowing they cause.
            return new GetPurchaseDetailsBySupplierFileReportResponse { Report = new PurchaseDetailsBySupplierReportBuilder(localizer.Localize, request.Warehouses, request.Supplier).ExportTo(request.FileType, report) };
        }
    }
}

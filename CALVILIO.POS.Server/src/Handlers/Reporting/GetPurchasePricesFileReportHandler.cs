/*
 * Exports purchase prices as a file. Process builds the query from the request, including the
 * supplier's id, an array of warehouse ids and two switches, then exports the service result
 * through a builder that needs only the localizer.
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
    /// Handles the purchase prices file report request. The report service and report localizer are
    /// both supplied through the constructor and kept for the handler's lifetime.
    /// </summary>
    public class GetPurchasePricesFileReportHandler : AutoCommitMessageHandler<GetPurchasePricesFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetPurchasePricesFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetPurchasePricesFileReportRequest request)
        {
            // Supplier is dereferenced, so a null Supplier throws NullReferenceException, and a
            // null Warehouses makes Select throw ArgumentNullException. Each warehouse is reduced
            // to its Id and copied into an array; for example, warehouses with ids 3 and 7 become
            // an array holding 3 then 7, and an empty list gives an empty array.
            var report = service.GetPurchasePricesReport(request.From, request.To, request.Supplier.Id, request.Warehouses.Select(x => x.Id).ToArray(), request.UseDeliveryNotesAsPurchaseDataOrigin, request.IncludeProductsWithoutPurchases);

            // Every filter of this request goes into the query above, so the builder gets only the
            // Localize delegate. The export depends only on the fetched data and FileType.
            return new GetPurchasePricesFileReportResponse { Report = new PurchasePricesReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}

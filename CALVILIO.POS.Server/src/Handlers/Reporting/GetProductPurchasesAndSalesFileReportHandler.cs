/*
 * Exports per-product purchases and sales as a file. Process asks the service for data over a
 * period, with two switches that choose purchase and delivery-note sources. A builder then filters
 * and shapes the output using families, categories, an only-with-movements switch and a
 * size-and-color switch.
 */
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    /// <summary>
    /// Handles the product purchases and sales file report request. The report service and report
    /// localizer are supplied through the constructor.
    /// </summary>
    public class GetProductPurchasesAndSalesFileReportHandler : AutoCommitMessageHandler<GetProductPurchasesAndSalesFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetProductPurchasesAndSalesFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetProductPurchasesAndSalesFileReportRequest request)
        {
            // No POS group ids are passed here. The service receives the date range,
            // UseIncomingDeliveryNotesAsPurchaseDataOrigin and IncludeDeliveryNotes, in that
            // order.
            var report = service.GetPurchasesAndSalesReport(request.From, request.To, request.UseIncomingDeliveryNotesAsPurchaseDataOrigin, request.IncludeDeliveryNotes);

            // Families, Categories, IncludeProductsWithPurchasesAndSalesOnly and
            // IncludeSizeAndColor go only to the builder. They therefore change the exported file
            // and not the fetched data, and their positional order must match the builder's
            // constructor.
            return new GetProductPurchasesAndSalesFileReportResponse { Report = new ProductPurchasesAndSalesReportBuilder(localizer.Localize, request.Families, request.Categories, request.IncludeProductsWithPurchasesAndSalesOnly, request.IncludeSizeAndColor).ExportTo(request.FileType, report) };
        }
    }
}

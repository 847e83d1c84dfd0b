/*
 * Exports product margins per category as a file. Process fetches product sales by category, with
 * an optional delivery-note count, and a builder turns that data into the margins file, using sort
 * order, family ids, a detail flag and a not-sold switch.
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
    /// Handles the product margins by category file report request. The report service and report
    /// localizer are supplied through the constructor.
    /// </summary>
    public class GetProductMarginsByCategoryFileReportHandler : AutoCommitMessageHandler<GetProductMarginsByCategoryFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetProductMarginsByCategoryFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetProductMarginsByCategoryFileReportRequest request)
        {
            // The data source is the service's product-sales-by-category report. Its four
            // arguments are the only values used for the query, so the margin figures are derived
            // from it during export.
            var report = service.GetProductSalesByCategoryReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // SortOrder, FamiliesIds, ShowProductDetails and IncludeNotSoldProducts follow the
            // Localize delegate in this order. The product-sales handler passes the same list to
            // its own builder, and the order must match this builder's constructor.
            return new GetProductMarginsByCategoryFileReportResponse { Report = new ProductMarginsByCategoryReportBuilder(localizer.Localize, request.SortOrder, request.FamiliesIds, request.ShowProductDetails, request.IncludeNotSoldProducts).ExportTo(request.FileType, report) };
        }
    }
}

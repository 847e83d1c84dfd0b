/*
 * Exports product sales grouped by offer as a file. Process fetches sales for dates and POS
 * groups, optionally including delivery notes, and a builder exports them, with a product-detail
 * flag setting how much the file shows.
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
    /// Handles the product sales by offer file report request. The report service and report
    /// localizer are both supplied through the constructor.
    /// </summary>
    public class GetProductSalesByOfferFileReportHandler : AutoCommitMessageHandler<GetProductSalesByOfferFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetProductSalesByOfferFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetProductSalesByOfferFileReportRequest request)
        {
            // IncludeDeliveryNotes is part of the query together with the date range and
            // PosGroupsIds, so it affects which sales the service returns.
            var report = service.GetProductSalesByOfferReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // ShowProductDetails reaches only the builder. Like the price-list handler, the detail
            // level is decided during export.
            return new GetProductSalesByOfferFileReportResponse { Report = new ProductSalesByOfferReportBuilder(localizer.Localize, request.ShowProductDetails).ExportTo(request.FileType, report) };
        }
    }
}

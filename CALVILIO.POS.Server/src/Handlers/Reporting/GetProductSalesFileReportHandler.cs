/*
 * Exports product sales as a file. Process fetches sales for a period and POS groups, optionally
 * counting delivery notes, and a builder exports them using a sort order, family ids, a detail
 * flag and a switch for products without sales.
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
    /// Handles the product sales file report request. The report service and report localizer are
    /// both supplied through the constructor and kept.
    /// </summary>
    public class GetProductSalesFileReportHandler : AutoCommitMessageHandler<GetProductSalesFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetProductSalesFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetProductSalesFileReportRequest request)
        {
            // The query takes only the period, PosGroupsIds and IncludeDeliveryNotes. FamiliesIds
            // is not sent to the service, so family narrowing happens in the builder.
            var report = service.GetProductSalesReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // The four builder options follow the Localize delegate in the same order as in the
            // margins-by-category handler: SortOrder, FamiliesIds, ShowProductDetails,
            // IncludeNotSoldProducts.
            return new GetProductSalesFileReportResponse { Report = new ProductSalesReportBuilder(localizer.Localize, request.SortOrder, request.FamiliesIds, request.ShowProductDetails, request.IncludeNotSoldProducts).ExportTo(request.FileType, report) };
        }
    }
}

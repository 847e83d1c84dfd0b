/*
 * Exports sales per price list as a file. Process fetches the price-list sales for dates and POS
 * groups, then a builder, which also gets a product-detail flag, exports them in the requested
 * file type.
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
    /// Handles the price list sale file report request. The report service and report localizer are
    /// both supplied through the constructor.
    /// </summary>
    public class GetPriceListSaleFileReportHandler : AutoCommitMessageHandler<GetPriceListSaleFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetPriceListSaleFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetPriceListSaleFileReportRequest request)
        {
            // The service receives From, To and PosGroupsIds only. ShowProductDetails is not a
            // query input.
            var report = service.GetPriceListSalesReport(request.From, request.To, request.PosGroupsIds);

            // Passing ShowProductDetails to the builder means the detail level is decided at
            // export. The same fetched report can yield a detailed or a condensed file.
            return new GetPriceListSaleFileReportResponse { Report = new PriceListSaleReportBuilder(localizer.Localize, request.ShowProductDetails).ExportTo(request.FileType, report) };
        }
    }
}

/*
 * Exports product stock levels as a file. Process fetches stock data for a date range only, then a
 * builder configured with seven request options exports it in the requested file type.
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
    /// Handles the product stocks file report request. The report service and report localizer are
    /// both supplied through the constructor.
    /// </summary>
    public class GetProductStocksFileReportHandler : AutoCommitMessageHandler<GetProductStocksFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetProductStocksFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetProductStocksFileReportRequest request)
        {
            // Only From and To are given to the service.
            var report = service.GetProductStocksReport(request.From, request.To);

            // The seven options after the Localize delegate are Warehouses, Families, Suppliers,
            // IncludeOnlyProductsUnderMinStock, IncludeOnlyProductsInStock, Categories and
            // ShowProductDetails, all positional. Because the two include-only switches sit side
            // by side, their order must match the builder's constructor, or the two options are
            // exchanged.
            return new GetProductStocksFileReportResponse { Report = new ProductStocksReportBuilder(localizer.Localize, request.Warehouses, request.Families, request.Suppliers, request.IncludeOnlyProductsUnderMinStock, request.IncludeOnlyProductsInStock, request.Categories, request.ShowProductDetails).ExportTo(request.FileType, report) };
        }
    }
}

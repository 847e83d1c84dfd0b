/*
 * Exports the lots currently in stock as a file. The report service supplies lots for a date
 * range, and a builder set up with a filter and warehouse ids exports them in the requested file
 * type.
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
    /// Handles the lots-in-stock file report request. The report service and report localizer are
    /// both supplied through the constructor.
    /// </summary>
    public class GetLotsInStockFileReportHandler : AutoCommitMessageHandler<GetLotsInStockFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetLotsInStockFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetLotsInStockFileReportRequest request)
        {
            // The service call carries only the date range.
            var report = service.GetLotsInStockReport(request.From, request.To);

            // Filter and WarehouseIds are passed only to the builder after the Localize delegate.
            // This handler has no OnlyInStock argument, unlike the expiration-date lots handler.
            return new GetLotsInStockFileReportResponse { Report = new LotsInStockReportBuilder(localizer.Localize, request.Filter, request.WarehouseIds).ExportTo(request.FileType, report) };
        }
    }
}

/*
 * Exports stock lots ordered by expiration date as a file. Process fetches lots for a date range
 * only, then a builder configured with a text filter, an in-stock switch and warehouse ids exports
 * the result.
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
    /// Handles the lots-by-expiration-date file report request. The report service and report
    /// localizer are both supplied through the constructor.
    /// </summary>
    public class GetLotsByExpirationDateFileReportHandler : AutoCommitMessageHandler<GetLotsByExpirationDateFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetLotsByExpirationDateFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetLotsByExpirationDateFileReportRequest request)
        {
            // Only From and To reach the service, and no POS group ids exist for this report.
            var report = service.GetLotsByExpirationDateReport(request.From, request.To);

            // Filter, OnlyInStock and WarehouseIds are given only to the builder. Changing them
            // alters what the exported file shows but not what the service fetches. They are
            // positional, so their order must match the builder's constructor.
            return new GetLotsByExpirationDateFileReportResponse { Report = new LotsByExpirationDateReportBuilder(localizer.Localize, request.Filter, request.OnlyInStock, request.WarehouseIds).ExportTo(request.FileType, report) };
        }
    }
}

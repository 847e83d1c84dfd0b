/*
 * Exports product sales grouped by user as a file. Process fetches the sales for a period and POS
 * groups, optionally including delivery notes, and a builder exports them, with a flag that
 * controls whether sale formats are shown.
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
    /// Handles the product sales by user file report request. The report service and report
    /// localizer are both supplied through the constructor.
    /// </summary>
    public class GetProductSalesByUserFileReportHandler : AutoCommitMessageHandler<GetProductSalesByUserFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetProductSalesByUserFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetProductSalesByUserFileReportRequest request)
        {
            // Dates, PosGroupsIds and IncludeDeliveryNotes are the query arguments, so they decide
            // which sales the report contains.
            var report = service.GetProductSalesByUserReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // ShowSaleFormats goes to the builder only. Turning it on or off changes the exported
            // layout while the same report data is fetched.
            return new GetProductSalesByUserFileReportResponse { Report = new ProductSalesByUserReportBuilder(localizer.Localize, request.ShowSaleFormats).ExportTo(request.FileType, report) };
        }
    }
}

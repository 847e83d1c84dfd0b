/*
 * Exports menu sales as a file. Process fetches the sales for dates and POS groups, optionally
 * counting delivery notes, and a builder exports them, with a menu-detail flag controlling the
 * output.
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
    /// Handles the menu sales file report request. The report service and report localizer are both
    /// supplied through the constructor.
    /// </summary>
    public class GetMenuSalesFileReportHandler : AutoCommitMessageHandler<GetMenuSalesFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetMenuSalesFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetMenuSalesFileReportRequest request)
        {
            // IncludeDeliveryNotes travels to the service with the date range and POS groups, so
            // it affects the fetched data.
            var report = service.GetMenuSalesReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // ShowMenuDetails is used only by the builder. It shapes the output, not the query,
            // and is the only option besides the Localize delegate.
            return new GetMenuSalesFileReportResponse { Report = new MenuSalesReportBuilder(localizer.Localize, request.ShowMenuDetails).ExportTo(request.FileType, report) };
        }
    }
}

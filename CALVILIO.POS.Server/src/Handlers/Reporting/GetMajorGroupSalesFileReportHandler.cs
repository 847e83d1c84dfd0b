/*
 * Exports sales per major group as a file. Process queries the report service with dates, POS
 * groups and a delivery-note switch, then a builder exports the data, with a list-display flag
 * controlling the output.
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
    /// Handles the major group sales file report request. The report service and report localizer
    /// are both supplied through the constructor.
    /// </summary>
    public class GetMajorGroupSalesFileReportHandler : AutoCommitMessageHandler<GetMajorGroupSalesFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetMajorGroupSalesFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetMajorGroupSalesFileReportRequest request)
        {
            // IncludeDeliveryNotes is a query argument, so it changes the data the service
            // returns.
            var report = service.GetMajorGroupSalesReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // ShowList is a presentation argument given only to the builder. For example, the same
            // fetched data exported with ShowList true or false differs only in what ExportTo
            // writes.
            return new GetMajorGroupSalesFileReportResponse { Report = new MajorGroupSalesReportBuilder(localizer.Localize, request.ShowList).ExportTo(request.FileType, report) };
        }
    }
}

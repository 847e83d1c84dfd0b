/*
 * Creates a file of discounts grouped by user and type. Process reads the data for the given dates
 * and POS groups from the report service, and a per-request builder then exports it in the file
 * type named by the request.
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
    /// Handles the discounts by user and type file report request. The report service and report
    /// localizer are supplied through the constructor.
    /// </summary>
    public class GetDiscountsByUserAndTypeFileReportHandler : AutoCommitMessageHandler<GetDiscountsByUserAndTypeFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetDiscountsByUserAndTypeFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetDiscountsByUserAndTypeFileReportRequest request)
        {
            // The query uses just the date range and PosGroupsIds. The same three arguments feed
            // the user-and-product discount handler, whose service method differs.
            var report = service.GetDiscountsByUserAndTypeReport(request.From, request.To, request.PosGroupsIds);

            // A new builder wraps the Localize delegate of the injected localizer. The export
            // output goes directly into Report, with no extra step between building and
            // responding.
            return new GetDiscountsByUserAndTypeFileReportResponse { Report = new DiscountsByUserAndTypeReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}

/*
 * Exports product sales for a sale center as a file. Process fetches product sales by sale center
 * for dates and POS groups, optionally with delivery notes, and a builder exports them, given the
 * sale center's name from the request.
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
    /// Handles the product sales by sale center file report request. The report service and report
    /// localizer are supplied through the constructor.
    /// </summary>
    public class GetProductSalesBySaleCenterFileReportHandler : AutoCommitMessageHandler<GetProductSalesBySaleCenterFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetProductSalesBySaleCenterFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetProductSalesBySaleCenterFileReportRequest request)
        {
            // The service call has no sale-center argument. Its inputs are the dates, PosGroupsIds
            // and IncludeDeliveryNotes, so SaleCenterName cannot narrow the query.
            var report = service.GetProductSalesBySaleCenterReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // SaleCenterName is handed to the builder as given, after the Localize delegate, and
            // it affects only the export.
            return new GetProductSalesBySaleCenterFileReportResponse { Report = new ProductSalesBySaleCenterReportBuilder(localizer.Localize, request.SaleCenterName).ExportTo(request.FileType, report) };
        }
    }
}

/*
 * Exports product sales split by time frame as a file. Process queries the service with a
 * time-frame group id, dates, POS groups and a delivery-note switch, then a builder exports the
 * data using the time frame's name from the request.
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
    /// Handles the product sales by time frame file report request. The report service and report
    /// localizer are supplied through the constructor.
    /// </summary>
    public class GetProductSalesByTimeFrameFileReportHandler : AutoCommitMessageHandler<GetProductSalesByTimeFrameFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetProductSalesByTimeFrameFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetProductSalesByTimeFrameFileReportRequest request)
        {
            // TimeFrameGroupId is the third argument, between To and PosGroupsIds, and it is the
            // only time-frame value used for the query.
            var report = service.GetProductSalesByTimeFrameReport(request.From, request.To, request.TimeFrameGroupId, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // TimeFrameName is read independently of TimeFrameGroupId and goes only to the
            // builder. The handler does not relate the two, so the caller has to send a name that
            // belongs to the chosen group.
            return new GetProductSalesByTimeFrameFileReportResponse { Report = new ProductSalesByTimeFrameReportBuilder(localizer.Localize, request.TimeFrameName).ExportTo(request.FileType, report) };
        }
    }
}

/*
 * Exports sales per sale center split by time frame as a file. Process fetches the data for a
 * time-frame group, a period and POS groups, then a builder that gets the time frame's name
 * exports it in the requested format.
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
    /// Handles the sale center sales by time frame file report request. The report service and
    /// report localizer are supplied through the constructor.
    /// </summary>
    public class GetSaleCenterSalesByTimeFrameFileReportHandler : AutoCommitMessageHandler<GetSaleCenterSalesByTimeFrameFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetSaleCenterSalesByTimeFrameFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetSaleCenterSalesByTimeFrameFileReportRequest request)
        {
            // TimeFrameGroupId comes right after To. Unlike the product-by-time-frame handler, no
            // IncludeDeliveryNotes argument is passed here.
            var report = service.GetSaleCenterSalesByTimeFrameReport(request.From, request.To, request.TimeFrameGroupId, request.PosGroupsIds);

            // TimeFrameName reaches only the builder and is not checked against TimeFrameGroupId.
            // The caller keeps the two consistent, since the handler does not relate them.
            return new GetSaleCenterSalesByTimeFrameFileReportResponse { Report = new SaleCenterSalesByTimeFrameReportBuilder(localizer.Localize, request.TimeFrameName).ExportTo(request.FileType, report) };
        }
    }
}

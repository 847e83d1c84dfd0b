/*
 * Exports table-companion figures per workplace and time frame as a file. Process queries the
 * service with dates, a time-frame group id, POS groups and a delivery-note switch, then exports
 * the result through a builder that receives only the localizer.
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
    /// Handles the table companions by workplace and time frame file report request. The report
    /// service and localizer come in through the constructor.
    /// </summary>
    public class GetTableCompanionsByWorkplaceAndByTimeFrameFileReportHandler : AutoCommitMessageHandler<GetTableCompanionsByWorkplaceAndByTimeFrameFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetTableCompanionsByWorkplaceAndByTimeFrameFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetTableCompanionsByWorkplaceAndByTimeFrameFileReportRequest request)
        {
            // Five arguments go to the service in this order: From, To, TimeFrameGroupId,
            // PosGroupsIds and IncludeDeliveryNotes. The time-frame and delivery-note choices
            // therefore act on the query itself.
            var report = service.GetTableCompanionsByWorkplaceAndTimeFrameReport(request.From, request.To, request.TimeFrameGroupId, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // Unlike the other time-frame handlers, no time frame name is given to this builder.
            // The export is driven only by the Localize delegate, the fetched report and FileType.
            return new GetTableCompanionsByWorkplaceAndByTimeFrameFileReportResponse { Report = new TableCompanionsByWorkplaceAndTimeFrameReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}

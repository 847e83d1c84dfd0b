/*
 * Answers the tickets-by-workplace-and-time-frame request with the report from the report
 * service's GetTableCompanionsByWorkplaceAndTimeFrameReport. It forwards the request's date range,
 * time frame group, POS groups and delivery-note flag, and returns the result unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetTicketsByWorkplaceAndTimeFrameReportHandler : AutoCommitMessageHandler<GetTicketsByWorkplaceAndTimeFrameReportRequest>
    {
        private readonly IReportService service;

        public GetTicketsByWorkplaceAndTimeFrameReportHandler(IReportService service) : base()
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetTicketsByWorkplaceAndTimeFrameReportRequest request)
        {
            var report = service.GetTableCompanionsByWorkplaceAndTimeFrameReport(request.From, request.To, request.TimeFrameGroupId, request.PosGroupsIds, request.IncludeDeliveryNotes);
            return new GetTicketsByWorkplaceAndTimeFrameReportResponse { Report = report };
        }
    }
}

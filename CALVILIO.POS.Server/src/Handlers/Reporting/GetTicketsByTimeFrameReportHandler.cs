/*
 * Returns the tickets by time frame report. The report service builds it from the request's date
 * range, time frame group, POS groups and delivery-note flag, and the response carries it without
 * changes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetTicketsByTimeFrameReportHandler : AutoCommitMessageHandler<GetTicketsByTimeFrameReportRequest>
    {
        private readonly IReportService service;

        public GetTicketsByTimeFrameReportHandler(IReportService service) : base()
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetTicketsByTimeFrameReportRequest request)
        {
            return new GetTicketsByTimeFrameReportResponse { Report = service.GetTicketsByTimeFrameReport(request.From, request.To, request.TimeFrameGroupId, request.PosGroupsIds, request.IncludeDeliveryNotes) };
        }
    }
}

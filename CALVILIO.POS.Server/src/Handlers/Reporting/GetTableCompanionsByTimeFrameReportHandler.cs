/*
 * Returns the table companions by time frame report. The report service builds it from the
 * request's date range, time frame group, POS groups and delivery-note flag, and the response
 * carries it unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetTableCompanionsByTimeFrameReportHandler : AutoCommitMessageHandler<GetTableCompanionsByTimeFrameReportRequest>
    {
        private readonly IReportService service;

        public GetTableCompanionsByTimeFrameReportHandler(IReportService service) : base()
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetTableCompanionsByTimeFrameReportRequest request)
        {
            return new GetTableCompanionsByTimeFrameReportResponse { Report = service.GetTableCompanionsByTimeFrameReport(request.From, request.To, request.TimeFrameGroupId, request.PosGroupsIds, request.IncludeDeliveryNotes) };
        }
    }
}

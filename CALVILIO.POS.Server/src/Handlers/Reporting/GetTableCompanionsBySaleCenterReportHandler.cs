/*
 * Returns the table companions by sale center report. It forwards the request's date range, POS
 * groups and delivery-note flag to the report service, and the response carries the report
 * unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetTableCompanionsBySaleCenterReportHandler : AutoCommitMessageHandler<GetTableCompanionsBySaleCenterReportRequest>
    {
        private readonly IReportService service;

        public GetTableCompanionsBySaleCenterReportHandler(IReportService service) : base()
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetTableCompanionsBySaleCenterReportRequest request)
        {
            return new GetTableCompanionsBySaleCenterReportResponse { Report = service.GetTableCompanionsBySaleCenterReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes) };
        }
    }
}

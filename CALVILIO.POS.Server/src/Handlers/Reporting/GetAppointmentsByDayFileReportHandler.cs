/*
 * Answers an appointments-by-day request by passing its date range, POS group ids and pending-only
 * flag to the report service and returning the report unchanged; no exception is caught here, so
 * any failure leaves the handler.
 */
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetAppointmentsByDayFileReportHandler : AutoCommitMessageHandler<GetAppoinmentsByDayReportRequest>
    {
        private readonly IReportService service;

        public GetAppointmentsByDayFileReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetAppoinmentsByDayReportRequest request)
        {
            return new GetAppointmentByDayReportResponse()
            {
                Report = service.GetAppointmentsByDayReport(request.From, request.To, request.PosGroupsIds, request.ShowOnlyPendings)
            };
        }
    }
}

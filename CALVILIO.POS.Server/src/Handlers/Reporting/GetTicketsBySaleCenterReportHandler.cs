/*
 * Answers the tickets-by-sale-center request with the report returned by the report service's
 * GetTableCompanionsBySaleCenterReport. The request's date range, POS groups and delivery-note
 * flag are passed in, and the report is returned unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetTicketsBySaleCenterReportHandler : AutoCommitMessageHandler<GetTicketsBySaleCenterReportRequest>
    {
        private readonly IReportService service;

        public GetTicketsBySaleCenterReportHandler(IReportService service) : base()
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetTicketsBySaleCenterReportRequest request)
        {
            return new GetTicketsBySaleCenterReportResponse { Report = service.GetTableCompanionsBySaleCenterReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes) };
        }
    }
}

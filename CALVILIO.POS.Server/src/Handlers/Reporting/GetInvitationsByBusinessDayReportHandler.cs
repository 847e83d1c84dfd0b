/*
 * Answers the invitations-by-business-day request with the report that the service's
 * GetInvitationsByUserReport builds for the request's From and To bounds and POS group ids,
 * returned unchanged in the response.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetInvitationsByBusinessDayReportHandler : AutoCommitMessageHandler<GetInvitationsByBusinessDayReportRequest>
    {
        private readonly IReportService service;

        public GetInvitationsByBusinessDayReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetInvitationsByBusinessDayReportRequest request)
        {
            var report = service.GetInvitationsByUserReport(request.From, request.To, request.PosGroupsIds);

            return new GetInvitationsByBusinessDayReportResponse {Report = report};
        }
    }
}

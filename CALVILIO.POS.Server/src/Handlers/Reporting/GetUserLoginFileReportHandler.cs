/*
 * Returns the user logins report for a From–To range straight from the report service. No
 * POS-group filter is passed, unlike the sales reports beside it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetUserLoginFileReportHandler : AutoCommitMessageHandler<GetUserLoginsReportRequest>
    {
        private readonly IReportService service;

        public GetUserLoginFileReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetUserLoginsReportRequest request)
        {
            return new GetUserLoginsReportResponse
            {
                Report = service.GetUserLoginsReport(request.From, request.To),
            };
        }
    }
}

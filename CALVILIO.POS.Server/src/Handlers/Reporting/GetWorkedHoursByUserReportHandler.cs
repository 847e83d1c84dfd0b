/*
 * Returns worked hours per user for a date range, filtered by the requested user and workplace
 * ids. It queries the report DAO directly instead of going through the report service used by the
 * file reports.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetWorkedHoursByUserReportHandler : AutoCommitMessageHandler<GetWorkedHoursByUserReportRequest>
    {
        private readonly IReportDAO dao;

        public GetWorkedHoursByUserReportHandler(IReportDAO dao)
        {
            this.dao = dao;
        }

        protected override AbstractMessage Process(GetWorkedHoursByUserReportRequest request)
        {
            return new GetWorkedHoursByUserReportResponse
            {
                Result = dao.GetWorkedHoursByUser(request.From, request.To, request.UserIds, request.WorkplaceIds),
            };
        }
    }
}

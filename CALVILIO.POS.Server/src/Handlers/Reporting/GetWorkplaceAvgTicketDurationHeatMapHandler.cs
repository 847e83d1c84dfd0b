/*
 * Returns the average ticket duration heat map for one workplace and date range straight from the
 * widget DAO, passing the IncludeHalfHours flag along. Unlike the ticket amount heat map, the
 * workplace id is passed as is, with no fallback to the sender's workplaces.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetWorkplaceAvgTicketDurationHeatMapHandler : AutoCommitMessageHandler<GetWorkplaceAvgTicketDurationHeatMapRequest>
    {
        private readonly IWidgetDAO dao;

        public GetWorkplaceAvgTicketDurationHeatMapHandler(IWidgetDAO dao)
        {
            this.dao = dao;
        }

        protected override AbstractMessage Process(GetWorkplaceAvgTicketDurationHeatMapRequest request)
        {
            return new GetWorkplaceAvgTicketDurationHeatMapResponse()
            {
                HeatMap = dao.GetAvgTicketDurationHeatMap(
                    request.WorkplaceId,
                    request.From,
                    request.To,
                    request.IncludeHalfHours),
            };
        }
    }
}

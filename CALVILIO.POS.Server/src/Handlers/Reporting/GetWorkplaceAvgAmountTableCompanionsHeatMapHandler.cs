/*
 * Returns the average table-companions ticket amount heat map for one workplace over a date range.
 * The workplace id, From, To and IncludeHalfHours values go straight to the widget DAO, and the
 * workplace is neither loaded nor checked here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetWorkplaceAvgAmountTableCompanionsHeatMapHandler 
        : AutoCommitMessageHandler<GetWorkplaceAvgTableCompanionsTicketAmountHeatMapRequest>
    {
        private readonly IWidgetDAO dao;

        public GetWorkplaceAvgAmountTableCompanionsHeatMapHandler(IWidgetDAO dao)
        {
            this.dao = dao;
        }

        protected override AbstractMessage Process(GetWorkplaceAvgTableCompanionsTicketAmountHeatMapRequest request)
        {
            return new GetWorkplaceAvgTableCompanionsTicketAmountHeatMapResponse()
            {
                HeatMap = dao.GetAvgTableCompanionsTicketAmountHeatMap(
                    request.WorkplaceId,
                    request.From,
                    request.To,
                    request.IncludeHalfHours),
            };
        }
    }
}

/*
 * Returns the average ticket amount heat map over a date range, either for one workplace or for
 * all workplaces of the sending user. The chosen workplaces go to the widget DAO in a single
 * query, together with From, To and IncludeHalfHours.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetWorkplaceAvgTicketAmountHeatMapHandler : AutoCommitMessageHandler<GetWorkplaceAvgTicketAmountHeatMapRequest>
    {
        private readonly IWidgetDAO dao;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IDataByUserService dataByUser;

        public GetWorkplaceAvgTicketAmountHeatMapHandler(
            IWidgetDAO dao,
            IWorkplaceRepository workplaceRepository,
            IDataByUserService dataByUser)
        {
            this.dao = dao;
            this.workplaceRepository = workplaceRepository;
            this.dataByUser = dataByUser;
        }

        protected override AbstractMessage Process(GetWorkplaceAvgTicketAmountHeatMapRequest request)
        {
            IEnumerable<Workplace> workplaces;
            // With no WorkplaceId, the sender's workplaces come from the per-user data service, so
            // the sender must carry a user id. With an id, only that workplace is loaded from the
            // repository and wrapped by AsArray. Both branches give an IEnumerable, which is
            // turned into an array for the DAO call.
            if (!request.WorkplaceId.HasValue)
                workplaces = dataByUser.GetWorkplacesBy(request.Sender.UserId.Value);
            else
                workplaces = workplaceRepository.FindById(request.WorkplaceId.Value).AsArray();

            return new GetWorkplaceAvgTicketAmountHeatMapResponse()
            {
                HeatMap = dao.GetAvgTicketAmountHeatMap(
                    workplaces.ToArray(),
                    request.From,
                    request.To,
                    request.IncludeHalfHours),
            };
        }
    }
}

/*
 * Builds one occupancy widget for each workplace of the sending user, in the order the per-user
 * data service returns them. Each widget holds the workplace's id and name along with the
 * occupancy the widget DAO computes for it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetWorkplaceOccupancyWidgetsHandler : AutoCommitMessageHandler<GetWorkplaceOccupancyWidgetsRequest>
    {
        private readonly IWidgetDAO dao;
        private readonly IDataByUserService dataByUser;

        public GetWorkplaceOccupancyWidgetsHandler(
            IWidgetDAO dao,
            IDataByUserService dataByUser)
        {
            this.dao = dao;
            this.dataByUser = dataByUser;
        }

        protected override AbstractMessage Process(GetWorkplaceOccupancyWidgetsRequest request)
        {
            var workplaces = dataByUser
                .GetWorkplacesBy(request.Sender.UserId.Value)
                .ToArray();

            // GetOccupancy runs once per workplace, each time with a collection made by AsArray,
            // so N workplaces mean N DAO calls, and ToArray runs them all here. If the user has no
            // workplaces, Occupancies is an empty array.
            var occupancies = workplaces
                .Select(w => new WorkplaceOccupancyWidgetDTO()
                {
                    WorkplaceId = w.Id,
                    WorkplaceName = w.Name,
                    Occupancy = dao.GetOccupancy(w.AsArray()),
                })
                .ToArray();
                
            return new GetWorkplaceOccupancyWidgetsResponse()
            {
                Occupancies = occupancies,
            };
        }
    }
}

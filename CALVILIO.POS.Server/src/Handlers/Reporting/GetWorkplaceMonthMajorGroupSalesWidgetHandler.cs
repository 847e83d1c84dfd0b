/*
 * Returns the month major-group sales widget data from the widget DAO, either for one workplace or
 * for every workplace of the sending user. The handler only chooses the workplaces, and the DAO
 * computes the sales in a single call.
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
    public class GetWorkplaceMonthMajorGroupSalesWidgetHandler : AutoCommitMessageHandler<GetWorkplaceMonthMajorGroupSalesWidgetRequest>
    {
        private readonly IWidgetDAO dao;
        private readonly IWorkplaceRepository repository;
        private readonly IDataByUserService dataByUser;

        public GetWorkplaceMonthMajorGroupSalesWidgetHandler(
            IWidgetDAO dao,
            IWorkplaceRepository repository,
            IDataByUserService dataByUser)
        {
            this.dao = dao;
            this.repository = repository;
            this.dataByUser = dataByUser;
        }

        protected override AbstractMessage Process(GetWorkplaceMonthMajorGroupSalesWidgetRequest request)
        {
            IEnumerable<Workplace> workplaces;
            // With no WorkplaceId, the per-user data service supplies the workplaces, which needs
            // a user id on the sender. A given id loads just that workplace from the repository.
            // If the user has no workplaces, the DAO still receives an empty array.
            if (!request.WorkplaceId.HasValue)
                workplaces = dataByUser.GetWorkplacesBy(request.Sender.UserId.Value);
            else
                workplaces = repository.FindById(request.WorkplaceId.Value).AsArray();

            return new GetWorkplaceMonthMajorGroupSalesWidgetResponse()
            {
                Sales = dao.GetMonthMajorGroupSales(workplaces.ToArray()),
            };
        }
    }
}

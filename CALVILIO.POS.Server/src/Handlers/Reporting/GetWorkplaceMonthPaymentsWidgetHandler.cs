/*
 * Returns the month payment sales widget data, either for one requested workplace or for all
 * workplaces of the sending user. The workplaces are chosen the same way as in the other month
 * widgets, and the widget DAO's GetMonthPaymentSales computes the figures in one call.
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
    public class GetWorkplaceMonthPaymentsWidgetHandler : AutoCommitMessageHandler<GetWorkplaceMonthPaymentSalesWidgetRequest>
    {
        private readonly IWidgetDAO dao;
        private readonly IWorkplaceRepository repository;
        private readonly IDataByUserService dataByUser;

        public GetWorkplaceMonthPaymentsWidgetHandler(
            IWidgetDAO dao,
            IWorkplaceRepository repository,
            IDataByUserService dataByUser)
        {
            this.dao = dao;
            this.repository = repository;
            this.dataByUser = dataByUser;
        }

        protected override AbstractMessage Process(GetWorkplaceMonthPaymentSalesWidgetRequest request)
        {
            IEnumerable<Workplace> workplaces;
            // A missing WorkplaceId falls back to the sender's workplaces, so Sender.UserId must
            // be present. A present id selects that single workplace from the repository, wrapped
            // by AsArray, before everything is turned into an array for the DAO.
            if (!request.WorkplaceId.HasValue)
                workplaces = dataByUser.GetWorkplacesBy(request.Sender.UserId.Value);
            else
                workplaces = repository.FindById(request.WorkplaceId.Value).AsArray();

            return new GetWorkplaceMonthPaymentSalesWidgetResponse()
            {
                Sales = dao.GetMonthPaymentSales(workplaces.ToArray()),
            };
        }
    }
}

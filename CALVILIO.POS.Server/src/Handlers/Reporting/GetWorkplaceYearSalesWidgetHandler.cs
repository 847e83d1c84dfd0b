/*
 * Answers a sales-widget request with year sales for one workplace, or for every workplace tied to
 * the requesting user, read from the widget DAO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetWorkplaceYearSalesWidgetHandler : AutoCommitMessageHandler<GetWorkplaceYearSalesWidgetRequest>
{
    private readonly IWidgetDAO dao;
    private readonly IWorkplaceRepository repository;
    private readonly IDataByUserService dataByUser;

    public GetWorkplaceYearSalesWidgetHandler(IWidgetDAO dao, IWorkplaceRepository repository, IDataByUserService dataByUser)
    {
        this.dao = dao;
        this.repository = repository;
        this.dataByUser = dataByUser;
    }

    protected override AbstractMessage Process(GetWorkplaceYearSalesWidgetRequest request)
    {
        // With no WorkplaceId, the sender's workplaces come from the per-user service, and
        // UserId.Value throws if the sender has no user id. With a WorkplaceId, that single
        // workplace is wrapped in a one-element sequence, so both branches feed the same ToArray
        // call.
        var workplaces = !request.WorkplaceId.HasValue
            ? dataByUser.GetWorkplacesBy(request.Sender.UserId.Value)
            : repository.FindById(request.WorkplaceId.Value).AsArray();

        return new GetWorkplaceYearSalesWidgetResponse
        {
            Sales = dao.GetYearSales(workplaces.ToArray())
        };
    }
}

/*
 * Returns a tickets widget for one workplace, pairing the loaded workplace's id and name with the
 * DAO ticket figure for it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetWorkplaceTicketsWidgetHandler(IWidgetDAO dao, IWorkplaceRepository repository)
    : AutoCommitMessageHandler<GetWorkplaceTicketsWidgetRequest>
{
    protected override AbstractMessage Process(GetWorkplaceTicketsWidgetRequest request)
    {
        // The DTO's id and name come from this loaded entity, not from the request.
        var workplace = repository.FindById(request.WorkplaceId);
        // GetTickets takes a collection; it gets a one-element collection holding only this
        // workplace.
        return new GetWorkplaceTicketsWidgetResponse
        {
            Tickets = new WorkplaceTicketsWidgetDTO
            {
                WorkplaceId = workplace.Id,
                WorkplaceName = workplace.Name,
                Tickets = dao.GetTickets([workplace])
            }
        };
    }
}

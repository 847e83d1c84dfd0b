/*
 * Lists delivery persons with their statuses for the current workday of the sender's POS
 * workplace. Process resolves the POS, gets the workplace's current close-out period, and stops
 * with a localized domain error when no day is open. Otherwise it queries the DAO starting from
 * that day's open date.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class GetDeliveryPersonsHandler : AutoCommitMessageHandler<GetDeliveryPersonsRequest>
{
    private readonly ITakeOutOrdersDAO dao;
    private readonly IPosRepository posRepository;
    private readonly ISystemCloseOutRepository systemCloseOutRepository;

    public GetDeliveryPersonsHandler(
        ITakeOutOrdersDAO dao,
        ISystemCloseOutRepository systemCloseOutRepository,
        IPosRepository posRepository)
    {
        this.dao = dao;
        this.systemCloseOutRepository = systemCloseOutRepository;
        this.posRepository = posRepository;
    }

    protected override AbstractMessage Process(GetDeliveryPersonsRequest request)
    {
        // The sender's PosId is read through Value with no check, so the request must carry one.
        var pos = posRepository.FindById(request.Sender.PosId.Value);
        var workday = systemCloseOutRepository.GetCurrentBy(pos.Workplace);
        
        if (workday == null)
        {
            throw new DomainException(Localize.Text(Res.Msg.MSG_ERROR_DAY_WAS_NOT_OPENED));
        }
        
        // The range runs from the workday's open date to one month after the current time
        // truncated to seconds, and an empty Maybe is passed for the int-array argument.
        DeliveryPersonDTO[] personStatuses = dao
            .GetDeliveryPersons(workday.OpenDate, SystemTime.NowTruncToSeconds().AddMonths(1), Maybe<int[]>.Empty)
            .ToArray();

        return new GetDeliveryPersonsResponse
        {
            Statuses = personStatuses
        };
    }
}

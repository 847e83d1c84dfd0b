/*
 * Returns the status of every point of sale except those flagged IsSlave. For each one it gives
 * the identity, open date, current amount, whether cash transactions are allowed and whether its
 * day is closed.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant;

public class GetPointsOfSaleStatusHandler(IPosRepository repository) : AutoCommitMessageHandler<GetPointsOfSaleStatusRequest>
{
    private readonly IPosRepository repository = repository;

    protected override AbstractMessage Process(GetPointsOfSaleStatusRequest request)
    {
        // IsClosed is the inverse of IsDayOpened, so a point of sale whose day has not been opened
        // reports as closed. Results keep the repository's order.
        var result = repository
            .FindAll()
            .Where(x => !x.IsSlave)
            .Select(x => new PointOfSaleStatusDTO
            {
                Id = x.Id,
                Name = x.Name,
                OpenDate = x.OpenDate,
                CurrentAmount = x.CurrentAmount,
                IsClosed = !x.IsDayOpened,
                AllowCashTransactions = x.AllowCashTransactions,

            })
            .ToArray();

        return new GetPointsOfSaleStatusResponse
        {
            PointsOfSale = result
        };
    }
}

/*
 * Returns all preparation orders as DTOs. Orders are sorted by Priority ascending, ties are broken
 * by Id, and each is converted with the injected mapper.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant;

public class GetPreparationOrdersHandler(
    IPreparationOrderRepository repository,
    IMapper<PreparationOrder, PreparationOrderDTO> mapper) : AutoCommitMessageHandler<GetPreparationOrdersRequest>
{
    private readonly IPreparationOrderRepository repository = repository;
    private readonly IMapper<PreparationOrder, PreparationOrderDTO> mapper = mapper;

    protected override AbstractMessage Process(GetPreparationOrdersRequest request)
    {
        // The ThenBy on Id keeps orders with equal Priority in a stable, repeatable sequence
        // across calls, e.g. two orders with Priority 1 and Ids 7 and 3 come back as 3 then 7.
        var orders = repository
            .FindAll()
            .OrderBy(x => x.Priority)
            .ThenBy(x => x.Id)
            .Select(x => mapper.Map(x))
            .ToArray();

        return new GetPreparationOrdersResponse
        {
            Orders = orders
        };
    }
}

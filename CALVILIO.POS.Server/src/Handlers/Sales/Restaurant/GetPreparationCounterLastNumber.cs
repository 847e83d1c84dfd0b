/*
 * Answers a request for the preparation counter's last issued number. It reads the single counter
 * from the repository and copies its LastNumber into the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant;

public class GetPreparationCounterLastNumber(IPreparationCounterRepository repository) : AutoCommitMessageHandler<GetPreparationCounterLastNumberRequest>
{
    private readonly IPreparationCounterRepository repository = repository;

    protected override AbstractMessage Process(GetPreparationCounterLastNumberRequest request)
    {
        // Get takes no key, so the handler assumes there is exactly one counter.
        var counter = repository.Get();

        return new GetPreparationCounterLastNumberResponse
        {
            LastNumber = counter.LastNumber
        };
    }
}

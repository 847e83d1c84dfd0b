/*
 * Returns every preparation type converted to a DTO by the injected mapper. No filtering or
 * sorting is applied.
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

public class GetPreparationTypesHandler(
    IPreparationTypeRepository repository,
    IMapper<PreparationType, PreparationTypeDTO> mapper) : AutoCommitMessageHandler<GetPreparationTypesRequest>
{
    private readonly IPreparationTypeRepository repository = repository;
    private readonly IMapper<PreparationType, PreparationTypeDTO> mapper = mapper;

    protected override AbstractMessage Process(GetPreparationTypesRequest request)
    {
        // The result order is whatever FindAll yields.
        var types = repository.FindAll().Select(x => mapper.Map(x)).ToArray();

        return new GetPreparationTypesResponse
        {
            Types = types
        };
    }
}

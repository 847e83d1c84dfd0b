/*
 * Lists every workplace that the repository's FindAll returns, each mapped to the list DTO.
 * ToArray materialises the projection inside Process, so mapping runs before the response leaves
 * the handler rather than when the array is later read. An empty repository yields an empty array.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces;

public class GetAllWorkplacesHandler(IWorkplaceRepository workplaceRepository, IMapper<Workplace, WorkplaceInListDTO> mapper) : AutoCommitMessageHandler<GetAllWorkplacesRequest>
{
    protected override AbstractMessage Process(GetAllWorkplacesRequest request)
    {
        var all = workplaceRepository.FindAll()
            .Select(mapper.Map)
            .ToArray();
        return new GetAllWorkplacesResponse{ All = all };
    }
}

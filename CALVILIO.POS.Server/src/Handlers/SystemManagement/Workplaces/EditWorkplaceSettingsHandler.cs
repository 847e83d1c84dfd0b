/*
 * Loads the workplace returned by the repository's parameterless Get, not a lookup by id, and
 * returns it mapped to the edition DTO. The request's own fields are never read, and the response
 * carries only that mapped workplace.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces;

public class EditWorkplaceSettingsHandler(IWorkplaceRepository repository, IMapper<Workplace, WorkplaceForEditionDTO> mapper) : AutoCommitMessageHandler<EditWorkplaceSettingsRequest>
{
    protected override AbstractMessage Process(EditWorkplaceSettingsRequest request)
    {
        var settings = repository.Get();
        return new EditWorkplaceSettingsResponse { Data = mapper.Map(settings) };
    }
}

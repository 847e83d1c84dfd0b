/*
 * Returns the stored workplace with the requested id, mapped to the edition DTO, for the client to
 * edit. The lookup and the mapping happen in one expression, and the result is sent unchanged.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces;

public class EditWorkplaceHandler(IWorkplaceRepository workplaceRepository, IMapper<Workplace, WorkplaceForEditionDTO> mapper) : AutoCommitMessageHandler<EditWorkplaceRequest>
{
    protected override AbstractMessage Process(EditWorkplaceRequest request)
        => new EditWorkplaceResponse{ Data = mapper.Map(workplaceRepository.FindById(request.Id)) };
}

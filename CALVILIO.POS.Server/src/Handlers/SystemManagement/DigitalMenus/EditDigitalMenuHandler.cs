/*
 * Loads the digital menu with the requested id and returns it mapped to its edition DTO; nothing
 * is changed or saved here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus;

public class EditDigitalMenuHandler : AutoCommitMessageHandler<EditDigitalMenuRequest>
{
    private readonly IDigitalMenuRepository repository;
    private readonly IMapper<DigitalMenu, DigitalMenuForEditionDTO> mapper;

    public EditDigitalMenuHandler(IDigitalMenuRepository repository, IMapper<DigitalMenu, DigitalMenuForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(EditDigitalMenuRequest request)
    {
        var digitalMenu = repository.FindById(request.Id);
        // Unlike the create and duplicate handlers, the id, name and URL pass through from the
        // mapper unchanged.
        return new EditDigitalMenuResponse { Data = mapper.Map(digitalMenu) };
    }
}

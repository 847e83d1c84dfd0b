/*
 * Answers an edit request by loading the menu with the requested id and returning it mapped to a
 * MenuForEditionDTO, without changing anything. This is the same DTO shape that
 * DuplicateMenuHandler returns and SaveMenuHandler accepts back.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Menus;

public class
    EditMenuHandler : AutoCommitMessageHandler<EditMenuRequest>
{
    private readonly IProductRepository repository;

    private readonly IMapper<Domain.Catalogue.Menu, MenuForEditionDTO>
        mapper;

    public EditMenuHandler(IProductRepository repository
      , IMapper<Domain.Catalogue.Menu, MenuForEditionDTO> mapper) {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(EditMenuRequest request) {
        var menu = repository.FindMenuById(request.Id);

        return new EditMenuResponse()
        {
            Data = mapper.Map(menu)
        };
    }
}

/*
 * Builds an editable copy of an existing menu without saving anything. The menu is mapped to a
 * MenuForEditionDTO, its id is reset and its visible texts are marked as copies. The client
 * receives the result as a prefilled form.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Menus;

public class
    DuplicateMenuHandler : AutoCommitMessageHandler<
    DuplicateMenuRequest>
{
    private readonly IProductRepository repository;

    private readonly IMapper<Domain.Catalogue.Menu, MenuForEditionDTO>
        mapper;

    public DuplicateMenuHandler(IProductRepository repository
      , IMapper<Domain.Catalogue.Menu, MenuForEditionDTO> mapper) {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(
        DuplicateMenuRequest request) {
        var menu = repository.FindMenuById(request.Id);
        var dtoToEdit = mapper.Map(menu);
        // SaveMenuHandler.GetMenuBaseFormat treats Id 0 as a new menu, so saving this DTO creates
        // a separate menu instead of overwriting the source.
        dtoToEdit.Id = 0;

        dtoToEdit.Name = dtoToEdit.Name.MarkAsCopy();
        dtoToEdit.Style.Text = dtoToEdit.Style.Text.MarkAsCopy();
        dtoToEdit.PreparationText = dtoToEdit.PreparationText.MarkAsCopy();
        dtoToEdit.DocumentText = dtoToEdit.DocumentText.MarkAsCopy();

        // The data sheet and extra info are replaced by fresh DTOs that carry only copied text, so
        // no other field of the source's objects reaches the duplicate.
        dtoToEdit.DataSheet = new ProductDataSheetForEditionDTO()
        {
            Text = dtoToEdit.DataSheet.Text.GetCopyOfText()
        };

        dtoToEdit.ExtraInfo = new DigitalMenuItemExtraInfoForEditionDTO()
        {
            Name = dtoToEdit.ExtraInfo.Name.GetCopyOfText(),
            Text = dtoToEdit.ExtraInfo.Text.GetCopyOfText()
        };

        // Group names get the copy mark too, so each duplicated group can be told apart from the
        // source's groups.
        dtoToEdit.Groups.Each(x => x.Name = x.Name.MarkAsCopy());

        return new DuplicateMenuResponse() { Data = dtoToEdit };
    }
}

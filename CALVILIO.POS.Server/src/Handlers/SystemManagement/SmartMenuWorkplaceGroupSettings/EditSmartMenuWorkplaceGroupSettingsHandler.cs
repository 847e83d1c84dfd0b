/*
 * Answers an edit request by fetching the stored entry through the repository and converting it
 * with the edit-DTO mapper that the create and duplicate handlers also use. The client therefore
 * edits the same DTO shape whichever of these handlers produced it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuWorkplaceGroupSettings;
    using SmartMenuWorkplaceGroupSettings = CALVILIO.POS.Domain.Restaurant.SmartMenuWorkplaceGroupSettings;

/// <summary>
/// Loads one settings entry by Id and maps it to the edit DTO; nothing is modified.
/// </summary>
public class EditSmartMenuWorkplaceGroupSettingsHandler 
    : AutoCommitMessageHandler<EditSmartMenuWorkplaceGroupSettingsRequest>
{
    private readonly ISmartMenuWorkplaceGroupSettingsRepository repository;
    private readonly IMapper<SmartMenuWorkplaceGroupSettings, SmartMenuWorkplaceGroupSettingsForEditionDTO> mapper;
    

    public EditSmartMenuWorkplaceGroupSettingsHandler(ISmartMenuWorkplaceGroupSettingsRepository repository,
        IMapper<SmartMenuWorkplaceGroupSettings, SmartMenuWorkplaceGroupSettingsForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(EditSmartMenuWorkplaceGroupSettingsRequest request)
    {
        // Unlike the save handler, this handler creates no fallback entity, so the requested Id
        // must refer to a stored entry.
        var smartMenuWorkplaceGroupSettings = repository.FindById(request.Id);
        
        return new EditSmartMenuWorkplaceGroupSettingsResponse
        {
            Data = mapper.Map(smartMenuWorkplaceGroupSettings)
        };
    }
}

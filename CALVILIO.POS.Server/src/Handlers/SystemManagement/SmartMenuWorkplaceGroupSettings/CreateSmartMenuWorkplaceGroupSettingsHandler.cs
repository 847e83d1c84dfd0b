/*
 * Answers a create request by mapping a newly constructed settings entity through the injected
 * edit-DTO mapper. The new-item form therefore starts from the entity's parameterless-constructor
 * defaults, in the same DTO type that the edit and duplicate handlers return.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuWorkplaceGroupSettings;
    using SmartMenuWorkplaceGroupSettings = CALVILIO.POS.Domain.Restaurant.SmartMenuWorkplaceGroupSettings;

/// <summary>
/// Returns a blank settings DTO for the client's new-item form; nothing is persisted here.
/// </summary>
public class CreateSmartMenuWorkplaceGroupSettingsHandler
    : AutoCommitMessageHandler<CreateSmartMenuWorkplaceGroupSettingsRequest>
{
    private readonly IMapper<SmartMenuWorkplaceGroupSettings, SmartMenuWorkplaceGroupSettingsForEditionDTO> mapper;

    public CreateSmartMenuWorkplaceGroupSettingsHandler(
        IMapper<SmartMenuWorkplaceGroupSettings, SmartMenuWorkplaceGroupSettingsForEditionDTO> mapper)
    {
        this.mapper = mapper;
    }

    /// <summary>
    /// The request's contents are never read. Each call maps a fresh entity without touching a
    /// repository or the audit log.
    /// </summary>
    protected override AbstractMessage Process(CreateSmartMenuWorkplaceGroupSettingsRequest request)
    {
        return new CreateSmartMenuWorkplaceGroupSettingsResponse
        {
            Data = mapper.Map(new SmartMenuWorkplaceGroupSettings())
        };
    }
}

/*
 * Builds an edit form for a copy of an existing settings record without storing anything. The
 * stored record is mapped to its edition DTO, and then the fields that tie the copy to the source
 * are reset. The base digital menu and the per-workplace settings are emptied, so the copy carries
 * only the remaining mapped fields. The client receives this DTO and can submit it later as a new
 * record.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuWorkplaceGroupSettings;
    using SmartMenuWorkplaceGroupSettings = CALVILIO.POS.Domain.Restaurant.SmartMenuWorkplaceGroupSettings;
using PosGroup = CALVILIO.POS.Domain.Restaurant.PosGroup;

public class DuplicateSmartMenuWorkplaceGroupSettingsHandler 
    : AutoCommitMessageHandler<DuplicateSmartMenuWorkplaceGroupSettingsRequest>
{
    private readonly ISmartMenuWorkplaceGroupSettingsRepository repository;

    private readonly IMapper<SmartMenuWorkplaceGroupSettings, SmartMenuWorkplaceGroupSettingsForEditionDTO> mapper;

    public DuplicateSmartMenuWorkplaceGroupSettingsHandler(ISmartMenuWorkplaceGroupSettingsRepository repository,
        IMapper<SmartMenuWorkplaceGroupSettings, SmartMenuWorkplaceGroupSettingsForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(DuplicateSmartMenuWorkplaceGroupSettingsRequest request)
    {
        var dto = mapper.Map(repository.FindById(request.Id));
        // Zeroing the id keeps a later save of this DTO from targeting the source record's id.
        dto.Id = 0;
        // The name is run through GetCopyOfText, so the duplicate's name is derived from the
        // source name instead of repeating it unchanged.
        dto.Name = dto.Name.GetCopyOfText();
        dto.BaseDigitalMenu = new DigitalMenuInListDTO();
        dto.Settings = new DigitalMenuByWorkplaceSettingsForEditionDTO[] { };
        
        return new DuplicateSmartMenuWorkplaceGroupSettingsResponse
        {
            Data = dto
        };
    }
}

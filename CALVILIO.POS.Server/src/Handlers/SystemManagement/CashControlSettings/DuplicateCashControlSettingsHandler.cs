/*
 * Makes an unsaved copy of an existing cash-control settings file for editing. The stored file is
 * mapped to an edition DTO, then its id is cleared and its name rewritten, and the DTO is returned
 * without storing anything.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CashControlSettings;

public class DuplicateCashControlSettingsHandler : AutoCommitMessageHandler<DuplicateCashControlSettingsRequest>
{
    private readonly ISettingsFileRepository repository;
    private readonly IMapper<Domain.Restaurant.SettingsFile, SettingsFileForEditionDTO> mapper;

    public DuplicateCashControlSettingsHandler(ISettingsFileRepository repository, IMapper<Domain.Restaurant.SettingsFile, SettingsFileForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(DuplicateCashControlSettingsRequest request)
    {
        var settingsFile = repository.FindById(request.Id);

        var dto = mapper.Map(settingsFile);

        // Id 0 marks the DTO as new. The save handler for cash-control settings creates a fresh
        // entity for id 0, so saving the copy adds a file instead of overwriting the source.
        dto.Id = 0;
        dto.Name = dto.Name.GetCopyOfText();

        return new DuplicateCashControlSettingsResponse()
        {
            Data = dto
        };
    }
}

/*
 * Loads the cash-control settings file with the requested id and returns it mapped to an edition
 * DTO for the client to change. The edited DTO keeps this id, so the save handler later updates
 * the same stored file.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CashControlSettings;

public class EditCashControlSettingsHandler : AutoCommitMessageHandler<EditCashControlSettingsRequest>
{
    private readonly ISettingsFileRepository repository;
    private readonly IMapper<Domain.Restaurant.SettingsFile, SettingsFileForEditionDTO> mapper;

    public EditCashControlSettingsHandler(ISettingsFileRepository repository, IMapper<Domain.Restaurant.SettingsFile, SettingsFileForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(EditCashControlSettingsRequest request)
    {
        var settingsFile = repository.FindById(request.Id);
        
        return new EditCashControlSettingsResponse()
        {
            Data = mapper.Map(settingsFile)
        };
    }
}

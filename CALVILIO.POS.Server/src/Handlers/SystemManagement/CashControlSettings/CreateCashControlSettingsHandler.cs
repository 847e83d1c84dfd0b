/*
 * Builds a new cash-control settings file with sample content for the requested machine type and
 * returns it as an edition DTO. Nothing is written to a repository, so the client receives an
 * unsaved draft to name and edit.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CashControlSettings;

public class CreateCashControlSettingsHandler : AutoCommitMessageHandler<CreateCashControlSettingsRequest>
{
    private readonly IMapper<SettingsFile, SettingsFileForEditionDTO> mapper;

    public CreateCashControlSettingsHandler(IMapper<SettingsFile, SettingsFileForEditionDTO> mapper)
    {
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(CreateCashControlSettingsRequest request)
    {
        // The empty Name forces the user to give one, and Type is pinned to CashControl. The
        // sample content depends on request.MachineType.
        SettingsFileForEditionDTO dto = mapper.Map(new SettingsFile()
        {
            Name = string.Empty,
            Type = POS.Common.Restaurant.SettingsFileType.CashControl,
            Content = SettingsFile.CreateSampleCashControlSettingsFor(request.MachineType)
        });

        return new CreateCashControlSettingsResponse()
        {
            Data = dto
        };
    }
}

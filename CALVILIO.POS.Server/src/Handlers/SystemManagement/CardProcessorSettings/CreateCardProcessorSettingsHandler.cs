/*
 * Builds a new card-processor settings file prefilled with sample content for the requested
 * processor type and returns it as an edition DTO. No repository is touched here, so the result
 * exists only as a draft for the client to fill in.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CardProcessorSettings;

public class CreateCardProcessorSettingsHandler : AutoCommitMessageHandler<CreateCardProcessorSettingsRequest>
{
    private readonly IMapper<SettingsFile, SettingsFileForEditionDTO> mapper;

    public CreateCardProcessorSettingsHandler(IMapper<SettingsFile, SettingsFileForEditionDTO> mapper)
    {
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(CreateCardProcessorSettingsRequest request)
    {
        // Name starts empty, so the user must supply one. The Type is fixed to CardProcessor, and
        // the content is the sample chosen by request.ProcessorType.
        var dto = mapper.Map(new SettingsFile()
        {
            Name = string.Empty,
            Type = POS.Common.Restaurant.SettingsFileType.CardProcessor,
            Content = SettingsFile.CreateSampleCashProcessorSettingsFor(request.ProcessorType)
        });

        return new CreateCardProcessorSettingsResponse()
        {
            Data = dto
        };
    }
}

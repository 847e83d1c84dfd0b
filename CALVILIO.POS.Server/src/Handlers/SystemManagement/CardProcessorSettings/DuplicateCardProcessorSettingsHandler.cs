/*
 * Prepares an edit form pre-filled from an existing settings file so it can be saved as a new one.
 * The stored file is mapped to SettingsFileForEditionDTO, its Id is cleared and its name is run
 * through GetCopyOfText.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CardProcessorSettings
{
    public class DuplicateCardProcessorSettingsHandler : AutoCommitMessageHandler<DuplicateCardProcessorSettingsRequest>
    {
        private readonly ISettingsFileRepository repository;
        private readonly IMapper<SettingsFile, SettingsFileForEditionDTO> mapper;

        public DuplicateCardProcessorSettingsHandler(ISettingsFileRepository repository, IMapper<SettingsFile, SettingsFileForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(DuplicateCardProcessorSettingsRequest request)
        {
            var cardProcessorSettings = repository.FindById(request.Id);
            var dto = mapper.Map(cardProcessorSettings);
            // With Id 0, SaveCardProcessorSettingsHandler creates a new SettingsFile instead of
            // overwriting the source.
            dto.Id = 0;
            // Name here is a plain string, so a string helper is used, where the allergen
            // duplicate uses MarkAsCopy on a translatable name.
            dto.Name = dto.Name.GetCopyOfText();

            return new DuplicateCardProcessorSettingsResponse { Data = dto };
        }
    }
}

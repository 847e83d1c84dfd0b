/*
 * Loads one settings file by the request's Id and returns it mapped to SettingsFileForEditionDTO.
 * The Id is kept so that a later save updates that same record.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CardProcessorSettings
{
    public class EditCardProcessorSettingsHandler : AutoCommitMessageHandler<EditCardProcessorSettingsRequest>
    {
        private readonly ISettingsFileRepository repository;
        private readonly IMapper<SettingsFile, SettingsFileForEditionDTO> mapper;

        public EditCardProcessorSettingsHandler(ISettingsFileRepository repository, IMapper<SettingsFile, SettingsFileForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(EditCardProcessorSettingsRequest request)
        {
            // Type is not checked here, so any settings file found by the Id is returned, whether
            // or not it is a card processor file.
            var cardProcessorSettings = repository.FindById(request.Id);
            return new EditCardProcessorSettingsResponse { Data = mapper.Map(cardProcessorSettings) };
        }
    }
}

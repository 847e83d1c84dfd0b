/*
 * Lists card processor settings. Of all the settings files the repository returns, only those
 * whose Type is SettingsFileType.CardProcessor are kept, and each is mapped to
 * SettingsFileInListDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Restaurant;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CardProcessorSettings
{
    public class GetAllCardProcessorSettingsHandler : AutoCommitMessageHandler<GetAllCardProcessorSettingsRequest>
    {
        private readonly ISettingsFileRepository repository;
        private readonly IMapper<SettingsFile, SettingsFileInListDTO> mapper;

        public GetAllCardProcessorSettingsHandler(ISettingsFileRepository repository, IMapper<SettingsFile, SettingsFileInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetAllCardProcessorSettingsRequest request)
        {
            // The repository also holds settings files of other types, which is why the filter is
            // needed; a file saved with another Type will not appear here. The query stays lazy
            // until ToArray below runs it.
            var all = repository
                .FindAll()
                .Where(cardProcessorSettings => cardProcessorSettings.Type == SettingsFileType.CardProcessor)
                .Select(cardProcessorSettings => mapper.Map(cardProcessorSettings));

            return new GetAllCardProcessorSettingsResponse { All = all.ToArray() };
        }
    }
}

/*
 * Lists every stored SmartMenu order settings record for display by mapping each entity through
 * the list DTO mapper into the response array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuOrderSettings
{
    public class GetAllSmartMenuOrderSettingsHandler(ISmartMenuOrderSettingsRepository repository, IMapper<Domain.Restaurant.SmartMenuOrderSettings, SmartMenuOrderSettingsInListDTO> mapper) : AutoCommitMessageHandler<GetAllSmartMenuOrderSettingsRequest>
    {
        private readonly ISmartMenuOrderSettingsRepository repository = repository;
        private readonly IMapper<Domain.Restaurant.SmartMenuOrderSettings, SmartMenuOrderSettingsInListDTO> mapper = mapper;

        protected override AbstractMessage Process(GetAllSmartMenuOrderSettingsRequest request)
        {
            return new GetAllSmartMenuOrderSettingsResponse
            {
                All = this.repository.FindAll().Select(mapper.Map).ToArray(),
            };
        }
    }
}

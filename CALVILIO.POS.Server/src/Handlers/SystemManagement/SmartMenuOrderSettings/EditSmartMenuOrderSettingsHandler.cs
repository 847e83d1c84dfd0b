/*
 * Loads one SmartMenu order settings record by the requested Id and returns it as the edition DTO,
 * the same shape the create and duplicate handlers return, so the client can open it in its edit
 * form.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuOrderSettings
{
    public class EditSmartMenuOrderSettingsHandler(ISmartMenuOrderSettingsRepository repository, IMapper<Domain.Restaurant.SmartMenuOrderSettings, Bus.SystemManagement.DTOs.SmartMenuOrderSettingsForEditionDTO> mapper) : AutoCommitMessageHandler<EditSmartMenuOrderSettingsRequest>
    {
        private readonly ISmartMenuOrderSettingsRepository repository = repository;
        private readonly IMapper<Domain.Restaurant.SmartMenuOrderSettings, Bus.SystemManagement.DTOs.SmartMenuOrderSettingsForEditionDTO> mapper = mapper;

        protected override AbstractMessage Process(EditSmartMenuOrderSettingsRequest request)
        {
            var model = repository.FindById(request.Id);
            // The mapper alone decides which fields reach the client; the handler reads nothing
            // else and changes nothing.
            var data = mapper.Map(model);

            return new EditSmartMenuOrderSettingsResponse
            {
                Data = data,
            };
        }
    }
}

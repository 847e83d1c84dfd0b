/*
 * Produces a blank SIF settings form by mapping a freshly constructed SifSettings to its edition
 * DTO, so whatever values a new entity starts with become the form's starting values.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SifSetting
{
    public class CreateSifSettingsHandler : AutoCommitMessageHandler<CreateSifSettingsRequest>
    {
        private readonly IMapper<SifSettings, SifSettingsForEditionDTO> mapper;

        public CreateSifSettingsHandler(IMapper<SifSettings, SifSettingsForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(CreateSifSettingsRequest request)
        {
            // Nothing is looked up or stored here; the new entity only feeds the mapper.
            var dto = mapper.Map(new SifSettings());

            return new CreateSifSettingsResponse { Data = dto };
        }
    }
}

/*
 * Supplies the starting form data for a new SmartMenu order settings record by mapping a freshly
 * built ScanAndPaySettings domain object to the edition DTO; this handler itself stores nothing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuOrderSettings
{
    public class CreateSmartMenuOrderSettingsHandler(IMapper<Domain.Restaurant.SmartMenuOrderSettings, SmartMenuOrderSettingsForEditionDTO> mapper, IObjectPersister<ServerSettings> settingsStore) : AutoCommitMessageHandler<CreateSmartMenuOrderSettingsRequest>
    {
        private readonly IMapper<Domain.Restaurant.SmartMenuOrderSettings, SmartMenuOrderSettingsForEditionDTO> mapper = mapper;

        protected override AbstractMessage Process(CreateSmartMenuOrderSettingsRequest request)
        {
            // The defaults of a new ScanAndPaySettings become the values the client first sees,
            // and the request's contents are never read.
            var data = this.mapper.Map(new ScanAndPaySettings());

            return new CreateSmartMenuOrderSettingsResponse
            {
                Data = data,
            };
        }
    }
}

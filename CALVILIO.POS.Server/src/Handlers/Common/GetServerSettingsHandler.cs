/*
 * Returns the whole ServerSettings object serialized to an XML string, loaded from the store on
 * each request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Common
{
    public class GetServerSettingsHandler : AbstractMessageHandler<GetServerSettingsRequest>
    {
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public GetServerSettingsHandler(IObjectPersister<ServerSettings> settingsStore)
        {
            this.settingsStore = settingsStore;
        }

        public override AbstractMessage Handle(GetServerSettingsRequest message)
        {
            var settings = settingsStore.Load();
            // The client receives the settings as XML text and must deserialize them itself.
            return new GetServerSettingsResponse { XmlSerializedSettings = XmlSerializer<ServerSettings>.Serialize(settings) };
        }
    }
}

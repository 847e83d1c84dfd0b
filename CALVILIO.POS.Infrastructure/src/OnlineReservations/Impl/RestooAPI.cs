/*
 * Points the inherited SpotlinkerAPI client at a second service by supplying its own base URL and
 * API key from server settings; everything else it does comes from the base class.
 */
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using log4net;

namespace CALVILIO.POS.Infrastructure.OnlineReservations.Impl
{
    public class RestooAPI : SpotlinkerAPI, IOnlineReservationsAPI
    {
        public RestooAPI(IObjectPersister<ServerSettings> settingsStore, ILog log) : base(settingsStore, log)
        {
        }

        protected override string GetBaseUrl(ServerSettings settings)
        {
            return settings.RestooBaseUrl;
        }

        protected override string GetApiToken(ServerSettings settings)
        {
            return settings.RestooApiKey;
        }
    }
}

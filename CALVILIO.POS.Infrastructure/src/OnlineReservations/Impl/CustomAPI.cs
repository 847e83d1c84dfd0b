/*
 * Reuses SpotlinkerAPI but takes its token and base URL from the custom-reservation settings. The
 * base URL can be replaced at runtime through OverrideBaseUrl.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using log4net;
using System.Net.Http;

namespace CALVILIO.POS.Infrastructure.OnlineReservations.Impl
{
    public class CustomAPI : SpotlinkerAPI, IOnlineReservationsAPI
    {
        string overrideBaseUrl;

        public CustomAPI(IObjectPersister<ServerSettings> settingsStore, ILog log) : base(settingsStore, log)
        {
        }

        protected override string GetApiToken(ServerSettings settings)
        {
            return settings.CustomReservationApiKey;
        }

        protected override string GetBaseUrl(ServerSettings settings)
        {
            // A null override falls back to the settings URL, so OverrideBaseUrl(null) restores
            // it.
            return overrideBaseUrl ?? settings.CustomReservationBaseUrl;
        }

        public void OverrideBaseUrl(string url)
        {
            overrideBaseUrl = url;
        }
    }
}

/*
 * Serves the configured installation type as a small JavaScript snippet, loading the settings on
 * every request with caching off.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class InstallationTypeHttpHandler : HttpHandler
    {
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public InstallationTypeHttpHandler(IObjectPersister<ServerSettings> settingsStore)
        {
            this.settingsStore = settingsStore;
        }

        protected override void Process()
        {
            Cacheable = false;

            var settings = settingsStore.Load();
            
            // The enum's integer value is emitted, e.g. var INSTALLATION_TYPE = 2; for a member
            // whose value is 2.
            var content = $"var INSTALLATION_TYPE = {(int)settings.InstallationType};";
            ReturnResponse(content, ContentType.FromExtension("js"));
        }
    }
}

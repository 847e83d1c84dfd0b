/*
 * Serves a small JavaScript snippet that declares two globals: the application version and whether
 * the POS connection check is enabled.
 */
using System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class VersionHttpHandler : HttpHandler
    {
        private readonly ISystemEnvironment environment;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public VersionHttpHandler(ISystemEnvironment environment, IObjectPersister<ServerSettings> settingsStore)
        {
            this.environment = environment;
            this.settingsStore = settingsStore;
        }

        protected override void Process()
        {
            // Caching is turned off, and the settings are loaded on every request, so each
            // response reflects the current version and setting.
            Cacheable = false;

            var appVersion = environment.ApplicationVersion;
            var enablePosConnectionCheck = settingsStore.Load().EnablePosConnectionCheck;

            // bool.ToString yields "True" or "False"; lowering it gives a valid JavaScript boolean
            // literal.
            var content = $"var AGORA_VERSION = '{appVersion}'; var ENABLE_POS_CONNECTION_CHECK = {enablePosConnectionCheck.ToString().ToLower()};";
            ReturnResponse(content, ContentType.FromExtension("js"));
        }
    }
}

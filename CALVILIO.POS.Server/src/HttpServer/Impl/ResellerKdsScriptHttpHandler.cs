/*
 * Serves the reseller's kitchen display script, read fresh from the path in ResellerSettings on
 * every request with caching turned off.
 */
using System.IO;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class ResellerKdsScriptHttpHandler : HttpHandler
    {
        private readonly IObjectPersister<ResellerSettings> settingsStore;

        public ResellerKdsScriptHttpHandler(IObjectPersister<ResellerSettings> settingsStore)
        {
            this.settingsStore = settingsStore;
        }

        protected override void Process()
        {
            Cacheable = false;

            var settings = this.settingsStore.Load();

            if (!settings.IsResellerModeEnabled || string.IsNullOrWhiteSpace(settings.KdsScript))
            {
                ReturnNoContent("No script is configured");
                return;
            }

            if (!File.Exists(settings.KdsScript))
            {
                ReturnNotFound();
                return;
            }

            // The extension of the configured path, such as .js, is passed to
            // ContentType.FromExtension to choose the type, and the file is read whole as text.
            ReturnResponse(File.ReadAllText(settings.KdsScript), ContentType.FromExtension(Path.GetExtension(settings.KdsScript)));
        }
    }
}

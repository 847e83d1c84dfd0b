/*
 * Serves the reseller's admin script file, whose path comes from ResellerSettings loaded on each
 * request. The content type is chosen from the file extension.
 */
using System.IO;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class ResellerAdminScriptHttpHandler : HttpHandler
    {
        private readonly IObjectPersister<ResellerSettings> settingsStore;

        public ResellerAdminScriptHttpHandler(IObjectPersister<ResellerSettings> settingsStore)
        {
            this.settingsStore = settingsStore;
        }

        protected override void Process()
        {
            Cacheable = false;

            var settings = this.settingsStore.Load();

            // A disabled reseller mode or a blank path both give No Content rather than an error.
            // Only a configured path to a file that doesn't exist gives 404.
            if (!settings.IsResellerModeEnabled || string.IsNullOrWhiteSpace(settings.AdminScript))
            {
                ReturnNoContent("No script is configured");
                return;
            }

            if (!File.Exists(settings.AdminScript))
            {
                ReturnNotFound();
                return;
            }

            ReturnResponse(File.ReadAllText(settings.AdminScript), ContentType.FromExtension(Path.GetExtension(settings.AdminScript)));
        }
    }
}

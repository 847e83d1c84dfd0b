/*
 * Sends bus messages to the local server over HTTP, posting each one to the admin bus URL taken
 * from the stored server settings. A single static HttpClient, with a two-second timeout and gzip
 * decompression, serves every instance and every call. A version compatibility failure tells the
 * user and then ends the whole application; any other exception reaches the caller.
 */
using System.Net;
using System.Net.Http;
using System.Threading;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.ServerCfgApplication.Services.Impl
{
    public class LocalServerProxy : ILocalServerProxy
    {
        private static readonly HttpClient httpClient = HttpClientFactory.Create(x =>
        {
            x.Timeout = System.TimeSpan.FromSeconds(2);
        },
        handler =>
        {
            handler.AutomaticDecompression = DecompressionMethods.GZip;
        });

        private readonly IObjectPersister<ServerSettings> serverSettingsStore;
        private readonly IMessageBoxProvider messageBoxProvider;

        public LocalServerProxy(IObjectPersister<ServerSettings> serverSettingsStore, IMessageBoxProvider messageBoxProvider)
        {
            this.messageBoxProvider = messageBoxProvider;
            this.serverSettingsStore = serverSettingsStore;
        }

        public AbstractMessage Process(AbstractMessage message)
        {
            try
            {
                // The settings are loaded on every call, so a changed URL applies to the next
                // message without creating a new proxy.
                var localAdminBusUrl = serverSettingsStore.Load().LocalAdminBusUrl;
                return message.Post(httpClient, localAdminBusUrl);
            }
            catch (VersionCompatibilityException)
            {
                messageBoxProvider.Show(Localize.Text(Res.Msg.MSG_APPLICATION_MUST_BE_RESTARTED_TO_APPLY_UPGRADE), Localize.Text(Res.Common.WARNING), System.Windows.Forms.MessageBoxIcon.Warning);

                // Hacemos algo un tanto bestia
                System.Environment.Exit(-2);
                // Environment.Exit ends the process before returning, so this null never reaches a
                // caller.
                return null;
            }
		}
    }
}

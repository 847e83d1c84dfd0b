/*
 * Sends hub-bound messages to a remote hub through one shared HTTP client, using a URL read from
 * server settings when the proxy is built and replaceable through UseUrl. If a send fails with an
 * invalid machine id, it logs a fatal entry, stores a localized message and the stopped status in
 * the server state, and asks the service control manager to stop the service.
 */
namespace CALVILIO.POS.Server.Services.Impl
{
    using System;
    using System.Net.Http;

    using log4net;

    using CALVILIO.POS.ApplicationCore.Services;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common.Exceptions;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Infrastructure.Configuration;
    using CALVILIO.POS.Infrastructure.Extensions;
    using CALVILIO.POS.Infrastructure.Http;
    using CALVILIO.POS.Infrastructure.System;

    public class RemoteHubProxy : IRemoteHubProxy
    {
        /// <summary>
        /// Shared by every instance; each send may wait up to five minutes.
        /// </summary>
        private static readonly HttpClient httpClient = HttpClientFactory.Create(
            x => { x.Timeout = TimeSpan.FromMinutes(5); }
        );

        private readonly IServerState state;
        private readonly ILog log;
        /// <summary>
        /// Read once from settings; later settings changes only apply after UseUrl is called.
        /// </summary>
        private string url;
        private readonly IServiceControlManager serviceControlManager;

        public RemoteHubProxy(IObjectPersister<ServerSettings> settingsStore, IServerState state, ILog log, IServiceControlManager serviceControlManager)
        {
            this.url = settingsStore.Load().HubBusUrl;
            this.state = state;
            this.log = log;
            this.serviceControlManager = serviceControlManager;
        }

        public void UseUrl(string hubUrl)
        {
            this.url = hubUrl;
        }

        public AbstractMessage Process<T>(T message) where T : AbstractMessage, IHubClientToHubMessage
        {
            try
            {
                return message.Post(httpClient, url);
            }
            catch (SyncException err)
            {
                if (err.ErrorCode == SyncErrorCode.InvalidMachineId)
                {
                    log.Fatal("El servicio se detendrá porque está asociada a un local de la central que está siendo usado en otra instalación y se podrían perder datos", err);
                    state.SetMessage(Localize.Text(Res.Msg.MSG_SERVER_STOPPED_TO_AVOID_DATA_LOSS, err.Message));
                    state.Stopped();
                    serviceControlManager.StopService("Ágora");
                }

                // Every SyncException, including the shutdown case, still reaches the caller with
                // its stack trace intact.
                throw;
            }
        }
    }
}

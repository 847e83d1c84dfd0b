/*
 * Returns the activation address by calling the settings store's Load on every read of Url, so
 * nothing is cached in this class.
 */
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Infrastructure.Configuration.Impl
{
    public class ActivationUrlProvider : IActivationUrlProvider
    {
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public ActivationUrlProvider(IObjectPersister<ServerSettings> settingsStore)
        {
            this.settingsStore = settingsStore;
        }

        public string Url => this.settingsStore.Load().AgoraActivationUrl;
    }
}

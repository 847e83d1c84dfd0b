/*
 * Chooses which modules-activation view to show by loading the server settings and resolving, from
 * the container, the view registered for the installation type.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.Management.Modules;
using System;

namespace CALVILIO.POS.ServerCfgApplication.Services.Impl
{
    public class ActiveModulesViewFactory : IActivateModulesViewFactory
    {
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public ActiveModulesViewFactory(IObjectPersister<ServerSettings> settingsStore)
        {
            this.settingsStore = settingsStore;
        }

        public IActivateModulesView Create()
        {
            // Settings are reloaded on each Create, so a change saved since the last call can
            // select a different view.
            var serverSettings = this.settingsStore.Load();
            switch (serverSettings.InstallationType)
            {
                case InstallationType.Hub: return CALVILIO.Stack.Castle.IoC.Resolve<IActivateHubModulesView>();
                case InstallationType.HubClient: return CALVILIO.Stack.Castle.IoC.Resolve<IActivateHubClientModulesView>();
                case InstallationType.Standalone: return CALVILIO.Stack.Castle.IoC.Resolve<IActivateStandaloneModulesView>();
            }

            // Any installation type other than Hub, HubClient or Standalone reaches this throw,
            // with the type in the message.
            throw new ArgumentException("Tipo de instalación {0} no soprtada".F(serverSettings.InstallationType));
        }
    }
}

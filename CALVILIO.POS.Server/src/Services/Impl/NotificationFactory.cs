/*
 * Builds notifications pre-filled with the product name, application version, machine id, and the
 * web admin port and SSL flag from server settings, then lets the caller fill in the rest.
 */
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Proxies;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using System;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class NotificationFactory : INotificationFactory
    {
        readonly ISystemEnvironment systemEnvironment;
        readonly IMachineIdGenerator machineIdGenerator;
        readonly IObjectPersister<ServerSettings> settingsStore;
        public NotificationFactory(
            ISystemEnvironment systemEnvironment,
            IMachineIdGenerator machineIdGenerator,
            IObjectPersister<ServerSettings> settingsStore)
        {
            this.systemEnvironment = systemEnvironment;
            this.machineIdGenerator = machineIdGenerator;
            this.settingsStore = settingsStore;
        }

        /// <summary>
        /// Server settings are loaded on each call. configureResult runs after the common fields
        /// are set, so it can overwrite any of them.
        /// </summary>
        public T Create<T>(Action<T> configureResult)
            where T : Notification, new()
        {
            var serverSettings = settingsStore.Load();
            var result = new T
                         {
                             Application = systemEnvironment.ProductName,
                             Version = systemEnvironment.ApplicationVersion,
                             MachineId = machineIdGenerator.Generate(),
                             WebAdminPort = serverSettings.HttpAdminPort,
                             WebAdminSsl = serverSettings.EnableHttpAdminSSL
                         };
            configureResult(result);
            return result;
        }
    }
}

/*
 * Supplies the bus proxy address as the fixed loopback 127.0.0.1. The port is
 * ServerSettings.HttpAdminPort, read once at construction.
 */
namespace CALVILIO.POS.Infrastructure.Configuration.Impl {
	using CALVILIO.POS.Infrastructure.System;

	public class LocalBusProxyConfigurationProvider : IBusProxyConfigurationProvider {
		private readonly ServerSettings settings;

		public LocalBusProxyConfigurationProvider(IObjectPersister<ServerSettings> persister) {
			this.settings = persister.Load();
		}

		public string Server { get { return "127.0.0.1"; } }

		public int Port { get { return this.settings.HttpAdminPort; } }
	}
}

/*
 * Supplies the bus proxy server and port from PosSettings, loaded once in the constructor.
 * Settings saved afterwards are not seen, and the port is the HttpAdminPort value.
 */
namespace CALVILIO.POS.Infrastructure.Configuration.Impl {
	using CALVILIO.POS.Infrastructure.System;

	public class BusProxyConfigurationProvider : IBusProxyConfigurationProvider {
		private readonly PosSettings settings;

		public BusProxyConfigurationProvider(IObjectPersister<PosSettings> persister) {
			this.settings = persister.Load();
		}

		public string Server { get { return this.settings.Server; } }

		public int Port { get { return this.settings.HttpAdminPort; } }
	}
}

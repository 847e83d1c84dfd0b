/*
 * Checks for an upgrade by downloading the version XML, parsing it into a ClientUpgrade and
 * comparing it with the running application's version. It returns the upgrade only when that
 * version is strictly newer, and null when it is equal or older. Download and parse errors reach
 * the caller.
 */
namespace CALVILIO.POS.Infrastructure.Update.Impl
{
	using CALVILIO.POS.Infrastructure.System;

	public class ClientUpgradeService : IClientUpgradeService
	{
		private readonly IDownloader downloader;
		private readonly IClientUpgradeParser parser;
		private readonly ISystemEnvironment environment;

		public ClientUpgradeService(IDownloader downloader, IClientUpgradeParser parser, ISystemEnvironment environment)
		{
			this.downloader = downloader;
			this.environment = environment;
			this.parser = parser;
		}

		public ClientUpgrade GetAvailableUpgrade(string urlToDownloadVersionXml)
		{
			byte[] xml = downloader.DownloadToMemory(urlToDownloadVersionXml);
			ClientUpgrade upgrade = parser.Parse(xml);
			if (!upgrade.IsVersionNewerThan(environment.ApplicationVersion))
				return null;

			return upgrade;
		}
	}
}

/*
 * Provides three upgrade-available notifiers that differ only in where GetNotificationFile finds
 * the flag file: the client reads it from stored settings, while the mini and server variants
 * build it under the application location.
 */
namespace CALVILIO.POS.Infrastructure.Update.Impl
{
	using Configuration;
	using CALVILIO.Common.System;
	using global::System;
	using global::System.IO;
	using CALVILIO.POS.Infrastructure.System;

	public class ClientUpgradeAvailableNotifier : UpgradeAvailableNotifier
	{
		private readonly IObjectPersister<PosSettings> settingsStore;
		/// <summary>
		/// Passes null where the other variants pass their environment, because the path here comes
		/// from settings.
		/// </summary>
		public ClientUpgradeAvailableNotifier(IFileSystem fileSystem, IObjectPersister<PosSettings> settingsStore) : base(fileSystem, null)
		{
			this.settingsStore = settingsStore;
		}

		public override string GetNotificationFile()
		{
			// Loads the settings on every call, so a changed flag path in the store takes effect
			// without rebuilding the notifier.
			return settingsStore.Load().AvailableUpdateFileFlag;
		}
	}

	public class MiniUpgradeAvailableNotifier : UpgradeAvailableNotifier
	{
		private readonly ISystemEnvironment environment;

		public MiniUpgradeAvailableNotifier(IFileSystem fileSystem, ISystemEnvironment environment) : base(fileSystem, environment)
		{
			this.environment = environment;
		}

		public override string GetNotificationFile()
		{
			return Path.Combine(environment.ApplicationLocation, "update.pending");
		}
	}

	public class ServerUpgradeAvailableNotifier : UpgradeAvailableNotifier
	{
		private readonly ISystemEnvironment systemEnvironment;

		public ServerUpgradeAvailableNotifier(IFileSystem fileSystem, ISystemEnvironment systemEnvironment) : base(fileSystem, systemEnvironment)
		{
			this.systemEnvironment = systemEnvironment;
		}

		public override string GetNotificationFile()
		{
			return Path.Combine(systemEnvironment.ApplicationLocation, @"shared\updates\update.pending");
		}
	}
}

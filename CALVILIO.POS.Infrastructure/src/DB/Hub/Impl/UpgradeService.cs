using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
	/// <summary>
	/// The counterpart of DowngradeService: data sent by an older workplace is brought up to the
	/// current format by every upgrade step newer than the sender's version, oldest first.
	/// </summary>
	public class UpgradeService : IUpgradeService
	{
		private const string DEVELOPMENT_VERSION = "0.0.0";

		public DataSet Upgrade(string messageApplicationVersion, string messageType, DataSet data)
		{
			// The development version skips all upgrades and returns the data unchanged.
			if (messageApplicationVersion == DEVELOPMENT_VERSION)
			{
				return data;
			}

			var candidateTypes = typeof(IUpgrade).Assembly.GetTypes()
				.Where(type => CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<IUpgrade>(type) && type.IsConcreteType());
			GetUpgrades(messageApplicationVersion, candidateTypes).ForEach(x => x.ApplyTo(messageType, data));
			return data;
		}

		public static List<IUpgrade> GetUpgrades(string applicationVersion, IEnumerable<Type> candidateTypes)
		{
			var from = DowngradeService.GetDowngradeVersionFromApplicationVersion(applicationVersion);

			return candidateTypes
				.Where(type => GetVersionFromUpgrade(type) > from)
				.OrderBy(GetVersionFromUpgrade)
				.Select(Activator.CreateInstance)
				.Cast<IUpgrade>()
				.ToList();
		}

		/// <summary>A type named Upgrade_123_4 reads as version 123.4.</summary>
		private static Version GetVersionFromUpgrade(Type upgrader)
		{
			return new Version(upgrader.Name.Replace("Upgrade_", "").Replace("_", "."));
		}
	}
}

/*
 * Steps an XML data set down to the format an older application version expects. Downgrade derives
 * a target version from the application version. It then collects the concrete IDowngrade types
 * whose class-name version is above that target, creates them newest first, applies each to one
 * DataSet and serializes the result back. For the development version, or when no downgrade
 * matches, the input string is returned untouched and no XML round trip happens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
	public class DowngradeService : IDowngradeService
	{
		private const string DEVELOPMENT_VERSION = "0.0.0";

		public string Downgrade(string xmlData, string applicationVersion)
		{
			if (applicationVersion == DEVELOPMENT_VERSION)
			{
				return xmlData;
			}

			var downgrades = GetDowngrades(applicationVersion);
			if (!downgrades.Any())
			{
				return xmlData;
			}
			
			var data = xmlData.ToDataSet();
			downgrades.ForEach( x => x.ApplyTo(data));
			return data.ToXml(true);
		}

		private static List<IDowngrade> GetDowngrades(string applicationVersion)
		{
			var candidateTypes = typeof(IDowngrade).Assembly.GetTypes()
				.Where(type => CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<IDowngrade>(type) && type.IsConcreteType());
			return GetDowngrades(applicationVersion, candidateTypes);
		}

		public static List<IDowngrade> GetDowngrades(string applicationVersion, IEnumerable<Type> candidateTypes)
		{
			var downTo = GetDowngradeVersionFromApplicationVersion(applicationVersion);

			// Keeps types strictly above the target and orders them newest first, so each step
			// receives data already lowered by the newer ones; Activator requires a public
			// parameterless constructor on each type.
			return candidateTypes
				.Where(type => GetVersionFromDowngrade(type) > downTo)
				.OrderByDescending(GetVersionFromDowngrade)
				.Select(Activator.CreateInstance)
				.Cast<IDowngrade>()
				.ToList();
		}

		internal static Version GetDowngradeVersionFromApplicationVersion(string applicationVersion)
		{
			var parts = applicationVersion.Split('.');
			Check.Require(parts.Length == 3, "El número de la versión debe ser del tipo x.y.z");

			var revisionWithDatabaseAndPackageVersion = parts[2];
			var package = revisionWithDatabaseAndPackageVersion.Length > 1
				? revisionWithDatabaseAndPackageVersion.Substring(1)
				: "";

			var revision = revisionWithDatabaseAndPackageVersion.Substring(0,1);
			var version = $"{parts[0]}{parts[1]}{revision}";

			if (!string.IsNullOrEmpty(package))
			{
				version += "." + package;
			}

			// completo el número de versión con el last revision de la base y el package
			return new Version(version + ".0.0");
		}

		public static Version GetVersionFromDowngrade(Type downgrader)
		{
			// A type named Downgrade_124_1 yields Version 124.1.
			return new Version(downgrader.Name.Replace("Downgrade_", "").Replace("_", "."));
		}
	}
}

/*
 * Exposes the product name, application version and location, and whether the version check is
 * skipped.
 */
namespace CALVILIO.POS.Licensing
{
	using System.Diagnostics.CodeAnalysis;
	
	public interface ILicensingEnvironment
	{
		bool SkipVersionCheck{ get; }

		string ProductName { get; }

		string ApplicationVersion { get; }

		string ApplicationLocation { get; }
	}
}

/*
 * Activates a serial given the serials already held, upgrades serials to a version, and checks
 * whether a serial is already activated.
 */
namespace CALVILIO.POS.Licensing
{
	public interface ILicenseActivationService
	{
		void ActivateLicense(string serial, string[] currentSerials, LicenseOwner owner);

		void UpgradeLicenses(string[] serials, LicenseOwner owner, string toVersion);

		bool IsLicenseAlreadyActivated(string serial);
	}
}

/*
 * Answers module license requests per machine, counts module licenses, and reports Lite and Demo
 * modes.
 */
namespace CALVILIO.POS.Licensing
{
	public interface ILicenseManager
	{
		bool RequestLicense(string module, string machineId);

		int GetTotalLicenses(string module);
		
		bool IsLite { get; }

		bool IsDemo { get; }
	}
}

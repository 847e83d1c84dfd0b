/*
 * Reads all stored license contents and adds new ones, which LocalLicenseStore keeps as files.
 */
namespace CALVILIO.POS.Licensing
{
	public interface ILocalLicenseStore
	{
		LicenseContent[] GetAll();

		void Add(LicenseContent content);
	}
}

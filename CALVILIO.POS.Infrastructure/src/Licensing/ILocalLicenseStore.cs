/*
 * Stores license contents locally, allowing all of them to be listed and one to be added.
 */
namespace CALVILIO.POS.Infrastructure.Licensing
{
    public interface ILocalLicenseStore
    {
        LicenseContent[] GetAll();
        void Add(LicenseContent licenseContent);
    }
}

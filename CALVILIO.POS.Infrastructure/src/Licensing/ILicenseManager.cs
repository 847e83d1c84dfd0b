/*
 * Grants a license type for a module and machine, and counts the licenses held per module.
 */
using CALVILIO.POS.Common.Licensing;

namespace CALVILIO.POS.Infrastructure.Licensing
{
    public interface ILicenseManager
    {
        LicenseType RequestLicense(string module, string machineId);
        int GetTotalLicenses(string module);
    }
}

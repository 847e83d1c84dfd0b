/*
 * Asserts that the server's modules are licensed.
 */
namespace CALVILIO.POS.Infrastructure.Licensing
{
    public interface IServerModuleLicenseChecker
    {
        void AssertModulesAreLicensed();
    }
}

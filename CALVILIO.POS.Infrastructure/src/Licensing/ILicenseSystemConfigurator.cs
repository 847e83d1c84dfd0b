/*
 * Applies the license system's configuration in a single call.
 */
namespace CALVILIO.POS.Infrastructure.Licensing
{
    public interface ILicenseSystemConfigurator
    {
        void Configure();
    }
}

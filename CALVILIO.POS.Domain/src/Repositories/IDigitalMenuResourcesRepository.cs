/*
 * Exposes one parameterless Get that returns the DigitalMenuResources object.
 */
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IDigitalMenuResourcesRepository
    {
        DigitalMenuResources Get();
    }
}

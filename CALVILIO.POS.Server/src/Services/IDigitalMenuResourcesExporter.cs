/*
 * Exports digital menu resources to a byte array.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Domain.Catalogue;

    public interface IDigitalMenuResourcesExporter
    {
        byte[] Export(DigitalMenuResources resources);
    }
}

/*
 * Imports digital menu resources from Excel bytes, returning an error message through an out
 * string.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Domain.Catalogue;

    public interface IDigitalMenuResourcesImporter
    {
        void Import(DigitalMenuResources resources, byte[] excelContent, out string errorMessage);
    }
}

/*
 * Creates database importer instances for the hub import process.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public interface IDBImporterFactory
    {
        IDBImporter Create();
    }
}

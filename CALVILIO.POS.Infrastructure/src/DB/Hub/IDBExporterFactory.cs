/*
 * Creates database exporters for a workplace and language, including exporters of initial data.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public interface IDBExporterFactory
    {
        IDBExporter Create(int workplaceId, string languageCode);

        IDBExporter CreateForInitialData(int workplaceId, string languageCode);
    }
}

/*
 * Imports a new XML data set against a cached XML data set and returns import statistics.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public interface IDBImporter
    {
        DBImporterStats ImportFromXml(string newDataSet, string cachedDataSet);
    }
}

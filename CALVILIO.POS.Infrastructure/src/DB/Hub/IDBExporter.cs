/*
 * Exports database contents either as an XML string or as a DataSet.
 */
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public interface IDBExporter
    {
        string ExportToXml();

        DataSet ExportToDataSet();
    }
}

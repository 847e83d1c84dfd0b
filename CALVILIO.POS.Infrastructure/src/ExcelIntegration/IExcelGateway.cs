/*
 * Reads and writes spreadsheet files as DataTables, working either with file paths or with byte
 * arrays. It lists table names, loads a named table, saves a table with or without a template
 * file, returns the saved file as bytes, and adds a table to an existing file.
 */
using System.Data;

namespace CALVILIO.POS.Infrastructure.ExcelIntegration
{
    public interface IExcelGateway
    {
        string[] GetTableNames(string fileName);

        string[] GetTableNames(byte[] fileData);
        
        void Save(string fileName, DataTable table);

        void Save(string fileName, string templateFile, DataTable table);
        
        byte[] SaveToBytes(DataTable table);

        byte[] SaveToBytes(string templateFile, DataTable table);

        DataTable Load(string fileName, string tableName);

        DataTable Load(byte[] fileData, string tableName);

        void AddTable(string fileName, DataTable table);

        byte[] AddTableAndGetBytes(string fileName, DataTable table);
    }
}

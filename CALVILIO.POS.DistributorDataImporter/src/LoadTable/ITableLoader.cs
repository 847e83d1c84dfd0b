/*
 * Defines a loader that reports by table name whether it handles a table and loads that table into
 * a LoadResult.
 */
using System.Data;
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable;

public interface ITableLoader
{
    bool CanLoad(string tableName);
    LoadResult Load(System.Data.DataTable table);
}

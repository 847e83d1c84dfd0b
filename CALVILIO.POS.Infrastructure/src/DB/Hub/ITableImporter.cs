/*
 * Imports a single DataTable in stages: a preparation step that shares an import cache, deletion
 * of orphan rows, the import itself, and a final step. The deletion and import stages return
 * statistics.
 */
using CALVILIO.POS.Infrastructure.DB.Hub.Impl;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public interface ITableImporter
    {
        void BeforeAll(DataTable table, ImportedDataCache cache);

        DBImporterStats DeleteOrphanRows(DataTable table);

        DBImporterStats Import(DataTable table, ImportedDataCache cache);

        void AfterAll(DataTable table);
    }
}

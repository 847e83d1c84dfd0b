using System;
using System.Data;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
    /// <summary>
    /// What the default importer did with one row.
    /// </summary>
    public enum ProcessType
    {
        NoAction,
        Inserted,
        Updated
    }

    /// <summary>
    /// Default importer: each row is updated when its primary key exists and inserted otherwise.
    /// Rows found unchanged in the cache of the last import are skipped. Local rows whose key is
    /// not in the table are removed (or marked deleted) as orphans. A failing row surfaces as the
    /// SyncException built by the exception factory.
    /// </summary>
    public class TableImporter : ITableImporter
    {
        protected readonly IDBWriter dbWriter;
        private readonly ISyncExceptionFactory exceptionFactory;

        public TableImporter(IDBWriter dbWriter, ISyncExceptionFactory exceptionFactory)
        {
            this.dbWriter = dbWriter;
            this.exceptionFactory = exceptionFactory;
        }

        /// <summary>
        /// When true every row is written, even one that the cache says was imported unchanged.
        /// </summary>
        protected virtual bool DisableCache { get { return false; } }

        protected virtual SqlOperations CreateSqlOperations(DataTable table)
        {
            return new SqlOperations(table);
        }

        public virtual void BeforeAll(DataTable table, ImportedDataCache cache) { }

        public virtual void AfterAll(DataTable table) { }

        public virtual DBImporterStats DeleteOrphanRows(DataTable table)
        {
            var orphans = CreateSqlOperations(table).DeleteOrphans(dbWriter, table.Rows.Cast<DataRow>().ToArray());
            return new DBImporterStats { OrphansDeleted = orphans };
        }

        public virtual DBImporterStats Import(DataTable table, ImportedDataCache cache)
        {
            var stats = new DBImporterStats { Tables = 1 };
            var operations = CreateSqlOperations(table);
            // Ids come from the hub, so identity columns are written as they arrive.
            var hasIdentity = table.Columns.Cast<DataColumn>().Any(x => x.AutoIncrement);
            if (hasIdentity)
                dbWriter.EnableIdentityInsert(table.TableName);
            try
            {
                foreach (DataRow row in table.Rows)
                {
                    stats.Rows++;
                    var type = ProcessRow(operations, row, cache);
                    if (type == ProcessType.Inserted)
                        stats.Inserted++;
                    else if (type == ProcessType.Updated)
                        stats.Updated++;
                    else
                        stats.Skipped++;
                }
            }
            finally
            {
                if (hasIdentity)
                    dbWriter.DisableIdentityInsert(table.TableName);
            }
            return stats;
        }

        private ProcessType ProcessRow(SqlOperations operations, DataRow row, ImportedDataCache cache)
        {
            try
            {
                var type = ProcessType.NoAction;
                if (DisableCache || cache == null || !cache.Contains(row))
                {
                    BeforeProcessRow(row);
                    if (operations.Exists(dbWriter, row))
                    {
                        operations.Update(dbWriter, row);
                        type = ProcessType.Updated;
                    }
                    else
                    {
                        operations.Insert(dbWriter, row);
                        type = ProcessType.Inserted;
                    }
                }
                AfterRowProcessed(row, type);
                return type;
            }
            catch (Common.Exceptions.SyncException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw exceptionFactory.Create(ex, row);
            }
        }

        /// <summary>
        /// Runs before a row is written; it may change the row or throw to stop the import.
        /// </summary>
        protected virtual void BeforeProcessRow(DataRow row) { }

        /// <summary>
        /// Runs after each row, also for a row skipped by the cache (type NoAction).
        /// </summary>
        protected virtual void AfterRowProcessed(DataRow row, ProcessType type) { }
    }
}

/*
 * Imports a DataTable by bulk copying all of its rows in one writer call, and clears the database
 * table of the same name. Any writer failure is rethrown as a client-import sync exception that
 * names the table. The before/after hooks do nothing here, so subclasses can override them.
 */
using System;
using System.Data;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
    public class BulkTableImporter : ITableImporter
    {
        protected readonly IDBWriter dbWriter;

        public BulkTableImporter( IDBWriter dbWriter, ISyncExceptionFactory exceptionFactory )
        {
            this.dbWriter = dbWriter;
        }

        public DBImporterStats Import( DataTable table, ImportedDataCache cache )
        {
            try
            {
                dbWriter.BulkCopy( table );
            }
            catch( Exception error )
            {
                throw new Common.Exceptions.SyncException( Common.Exceptions.SyncErrorCode.ClientImportError,
                                      "Error al realizar inserción masiva de datos para {0}".F( table.TableName ),
                                      error );
            }

            // Inserted is the DataTable's row count, not a figure reported by the writer. It is
            // reached only when BulkCopy threw nothing.
            return new DBImporterStats { Inserted = table.Rows.Count };
        }

        public DBImporterStats DeleteOrphanRows( DataTable table )
        {
            try
            {
                // The statement has no where clause, so every row of the table is deleted.
                // Doubling "]" keeps a name inside its bracket quoting, so a]b becomes [a]]b].
                int rowsDeleted = dbWriter.ExecuteNonQuery( "delete from [{0}]".F( table.TableName.Replace( "]", "]]" ) ) );
                return new DBImporterStats { OrphansDeleted = rowsDeleted };
            }
            catch( Exception error )
            {
                throw new Common.Exceptions.SyncException( Common.Exceptions.SyncErrorCode.ClientImportError,
                                      "Error al realizar borrado masivo de datos para {0}".F( table.TableName ),
                                      error );
            }
        }

        public virtual void BeforeAll( DataTable table, ImportedDataCache cache ) { }

        public virtual void AfterAll( DataTable table ) { }
    }
}

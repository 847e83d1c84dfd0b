/*
 * Runs writes against SQL Server: commands with optional parameters taken from a DataRow, raw SQL,
 * bulk copies of selected columns into a target table, and queries loaded into named DataTables.
 */
using System.Data;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public interface IDBWriter
    {
        int ExecuteNonQuery(SqlCommand command, DataRow parameters = null);

        object ExecuteScalar(SqlCommand command, DataRow parameters = null);

        /// <summary>
        /// Pair this call with DisableIdentityInsert, so that the table's identity insert setting
        /// is switched off again after inserts that supply explicit keys.
        /// </summary>
        void EnableIdentityInsert(string tableName);

        void DisableIdentityInsert(string tableName);

        void BulkCopy(DataRow[] rows, string targetTableName, string[] columnsToCopy);
        
        int ExecuteNonQuery(string sql);

        DataTable GetDataTable(string sql, string tableName, SqlParameter[] @params = null);
    }
}

/*
 * Overloads on IDBWriter that turn a DataTable, or a bare SQL string, into the row-array and
 * command forms the writer's own methods take.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public static class DBWriterExtensions
    {
        public static void BulkCopy(this IDBWriter dbWriter, DataTable table)
        {
            // Rows are passed in table order, and every column name is passed, so all columns take
            // part.
            DataRow[] rows = new DataRow[table.Rows.Count];
            table.Rows.CopyTo(rows, 0);
            string[] columns = table.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
            dbWriter.BulkCopy(rows, table.TableName, columns);
        }

        public static object ExecuteScalar(this IDBWriter dbWriter, string command)
        {
            // The command carries no parameters and is disposed once the scalar comes back.
            using (SqlCommand sqlCommand = new SqlCommand(command))
            {
                return dbWriter.ExecuteScalar(sqlCommand, null);
            }
        }
    }
}

/*
 * Runs caller-supplied SQL on the current unit of work's connection, inside its transaction, and
 * returns all rows as a `DataTable` named `Results`.
 */
using System.Collections.Generic;
using System.Data;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.Persistence.Services.Impl;

public class CustomQueryExecutor : ICustomQueryExecutor
{
    protected const int COMMAND_TIMEOUT = 900;

    public DataTable Execute(string sql, IDictionary<string, object> parameters)
    {
        // The cast throws if the session's connection does not create a `SqlCommand`.
        using (var command = (SqlCommand)UnitOfWork.CurrentSession.Connection.CreateCommand())
        {
                UnitOfWork.CurrentSession.Enlist(command);
                command.CommandText = sql;
                // The timeout is 900 seconds, which is 15 minutes.
                command.CommandTimeout = COMMAND_TIMEOUT;

            foreach (var x in parameters)
            {
                // Each key gets an `@` prefix, so `from` binds to `@from`. `DateTime` values keep
                // only their date part, so 14:30 on a day becomes midnight.
                command.Parameters.AddWithValue("@" + x.Key, x.Value is System.DateTime ? ((System.DateTime)x.Value).Date : x.Value);
            }

            var adapter = new SqlDataAdapter(command);
            var table   = new DataTable("Results");
            adapter.Fill(table);

            return table;
        }
    }
}

/*
 * Runs raw SQL Server commands through an NHibernate session. Each command is enlisted in the
 * session before it executes, and bulk copies use the session's own connection and transaction.
 * Every command and bulk copy gets the same 300-second timeout. The two ExecuteNonQuery overloads
 * differ in input: one fills an existing command's parameters from a DataRow, the other builds a
 * command from a SQL string.
 */
using System.Data;
using Microsoft.Data.SqlClient;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.NHUtils;
using NHibernate;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
    public class DBWriter : IDBWriter
    {
        /// <summary>
        /// Measured in seconds, and used for both SqlCommand.CommandTimeout and
        /// SqlBulkCopy.BulkCopyTimeout.
        /// </summary>
        private const int COMMAND_TIMEOUT = 300;
        private readonly ISession session;

        public DBWriter(ISession session)
        {
            this.session = session;
        }

        public int ExecuteNonQuery(SqlCommand command, DataRow parameters)
        {
            PrepareCommand(command, parameters);
            return command.ExecuteNonQuery();
        }

        public object ExecuteScalar(SqlCommand command, DataRow parameters)
        {
            PrepareCommand(command, parameters);
            return command.ExecuteScalar();
        }

		public void BulkCopy(DataRow[] rows, string targetTableName, string[] columnsToCopy)
		{
			// The casts require the session to run on SQL Server. Reusing its transaction means
			// the copied rows commit or roll back together with the rest of the session's work.
			var connection = (SqlConnection) session.Connection;
			var transaction = (SqlTransaction) session.GetUnderlyingTransaction();
			
			using (var bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, transaction))
			{
				bulkCopy.BulkCopyTimeout = COMMAND_TIMEOUT;
				bulkCopy.DestinationTableName = targetTableName;
				bulkCopy.ColumnMappings.Clear();
				
				// Only the listed columns are mapped, each to the destination column of the same
				// name. Any other columns in the rows are not copied.
				foreach (var columnName in columnsToCopy) {
				    bulkCopy.ColumnMappings.Add(columnName, columnName);
				}

				bulkCopy.WriteToServer(rows);
			}
		}

        private void PrepareCommand(SqlCommand command, DataRow rowWithParameters)
        {
            command.CommandTimeout = COMMAND_TIMEOUT;
            session.Enlist(command);
            if (rowWithParameters != null)
            {
                foreach (SqlParameter param in command.Parameters)
                {
                    // The first character of each parameter name is dropped to find the column, so
                    // @Price reads the row's Price column.
                    param.Value = rowWithParameters[param.ParameterName.Substring(1)] ?? global::System.DBNull.Value;
                }
            }
        }

		public int ExecuteNonQuery(string sql) {
			using(var command = new SqlCommand(sql) { CommandTimeout = COMMAND_TIMEOUT }) {
				// The command is created without a connection, so enlisting it in the session is
				// what lets it execute.
				session.Enlist(command);
				return command.ExecuteNonQuery();
			}
		}

		public DataTable GetDataTable(string sql, string tableName, SqlParameter[] @params = null) {
			var dataSet = new DataSet();
			using (var command = new SqlCommand(sql) { CommandTimeout = COMMAND_TIMEOUT }) {
				if (@params != null) {
					@params.Each(x => command.Parameters.Add(x));
				}

				session.Enlist(command);
				using (var adapter = new SqlDataAdapter(command)) {
					var table = dataSet.Tables.Add(tableName);
					// FillSchema runs before Fill so the table takes on the source's column types
					// and key before the rows are loaded.
					adapter.FillSchema(table, SchemaType.Source);
					adapter.Fill(table);
				}
			}

			// Copy returns a table that belongs to no DataSet, so the caller can add it to another
			// set.
			return dataSet.Tables[0].Copy();
		}
		
		public void EnableIdentityInsert(string tableName) {
			// The name is wrapped in brackets with any ] doubled, so a]b becomes [a]]b].
			ExecuteNonQuery("SET IDENTITY_INSERT [{0}] ON".FormatWith(tableName?.Replace("]", "]]")));
		}
		
		public void DisableIdentityInsert(string tableName) {
			ExecuteNonQuery("SET IDENTITY_INSERT [{0}] OFF".FormatWith(tableName?.Replace("]", "]]")));
		}
	}
}

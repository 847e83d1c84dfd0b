/*
 * Builds one parameterised SQL Server insert statement from a table reader's name and columns,
 * then hands it with that reader to a database writer for each Execute call. The command is built
 * once at construction, so one instance can be run many times, and Dispose releases it. Failures
 * come back as one exception that names the table and lists the column values.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.FbConverter
{
	public class InsertCommand : IDisposable
	{
		/// <summary>
		/// Built once in the constructor and shared by every Execute call until Dispose.
		/// </summary>
		private readonly global::System.Data.SqlClient.SqlCommand insertCommand;

		public InsertCommand(ITableReader table)
		{
			insertCommand = CreateCommand(table);
		}

		public void Execute(IDBWriter db, ITableReader table)
		{
			try
			{
				db.Execute(insertCommand, table);
			}
			catch (Exception ex)
			{
				// The writer's exception is kept as the inner exception, and the message adds the
				// table name and its values.
				throw TranslateException(Localize.Text(Res.Msg.MSG_INSERT), table, ex);
			}
		}

		private static Exception TranslateException(string action, ITableReader table, Exception ex)
		{
			var sb = new StringBuilder();
			sb.Append(Localize.Text(Res.Msg.MSG_ERROR_DB_OPERATION, action, table.TableName, ex.Message)).AppendLine();
			sb.Append(Localize.Text(Res.Msg.MSG_VALUES));
			foreach (DataColumn column in table.Columns)
			{
				// Values are read through the reader when the failure happens, giving "Name =
				// value; " pairs for the row being written.
				sb.Append(string.Format("{0} = {1}; ",
                    column.ColumnName,
                    table[column.ColumnName]));
			}
			sb.AppendLine();
			return new InvalidOperationException(sb.ToString(), ex);
		}

		public void Dispose()
		{
			insertCommand.Dispose();
		}

		private static global::System.Data.SqlClient.SqlCommand CreateCommand(ITableReader table)
		{
			var cmd = new System.Data.SqlClient.SqlCommand();
			var cmdText = new StringBuilder();
			cmdText.Append("insert into ").Append(table.TableName.ToSqlName()).Append(" (");
			cmdText.Append(
                table.Columns.Select(x => x.ColumnName.ToSqlName()).Join(", "));
			cmdText.Append(") values (");
			cmdText.Append(table.Columns.Select(x => x.ColumnName.ToSqlParam()).Join(", "));
			cmdText.Append(")");
			cmd.CommandText = cmdText.ToString();

			// Adds one parameter per column, in the same order as the names in the statement text.
			foreach (DataColumn column in table.Columns)
				AddParameter(cmd, column);

			return cmd;
		}

		private static void AddParameter(global::System.Data.SqlClient.SqlCommand cmd, DataColumn column)
		{
			// Only string columns get a size, taken from the column's MaxLength; other types get
			// just their mapped SQL type.
			if (column.DataType == typeof (string))
				cmd.Parameters.Add(column.ColumnName.ToSqlParam(), column.DataType.ToSqlType(), column.MaxLength);
			else
				cmd.Parameters.Add(column.ColumnName.ToSqlParam(), column.DataType.ToSqlType());
		}
	}
}

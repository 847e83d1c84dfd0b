/*
 * Defines the abstract database access layer. Subclasses supply command and data-adapter creation
 * and every schema inspection and alteration operation. The base class builds its query helpers on
 * CreateCommand alone. Each helper creates one command per call and disposes it when it finishes
 * or throws. The generic ExecuteReader is a lazy iterator: it creates no command until it is
 * enumerated, and it keeps its reader open between rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.Infrastructure.DB.Impl
{
    public abstract class DBContext : IDBContext
    {
        protected const int COMMAND_TIMEOUT = 1800;

        public abstract string GetDBVersion();

        /// <summary>
        /// Every helper below executes the returned command directly, so it must already be bound
        /// to an open connection with its text set.
        /// </summary>
        protected abstract IDbCommand CreateCommand(string sql);

        /// <summary>
        /// Used only by GetDataTable; the adapter must select through the given command so that
        /// Fill runs that command's SQL.
        /// </summary>
        protected abstract IDbDataAdapter CreateDataAdapter(IDbCommand command);

        public abstract void AddParameterWithValue(IDbCommand command, string name, object value);

        public abstract bool ExistsColumn(string table, string column);

        public abstract void RemoveColumn(string table, string column);

        public abstract bool ExistsTable(string tableName);

        public abstract void DeleteTable(string tableName);

        public abstract string GetPrimaryKeyName(string tableName);

        public abstract void DropConstraint(string tableName, string constraintName);

        public abstract void AddPrimaryKey(string tableName, params string[] columns);

        public abstract void RenameConstraint(string originalName, string newName);

        public abstract bool ExistsForeignKey(string tableName, string foreignKeyName);

        public abstract void AlterColumnType(string table, string columnName, string columnType);

        public abstract void AddNullColumn(string table, string column, string columnType);

        public abstract void AddNotNullColumn(string table, string column, string columnType, object defaultValue);

        public abstract void SetDBVersion(string dbVersion);

        public abstract void AddForeignKey(string foreignKeyName, string fromTable, string fromColumn, string toTable);

        public abstract void RenameColumn(string table, string oldColumnName, string newColumnName);

        public abstract bool ExistsIndex(string index);

        public abstract void CreateIndex(string index, string table, params string[] columns);

        public abstract void RenameTable(string originalName, string newName);

        public abstract void AddNamedPrimaryKey(string tableName, string primaryKeyName, params string[] columns);

        public abstract string[] GetUniqueKeys(string table);

        public abstract void DropView(string view);

        public abstract void DropFunction(string fn);

        public abstract IEnumerable<string> GetAllViews();

        public abstract IEnumerable<string> GetAllFunctions();

        /// <summary>
        /// Calls the action once per row, in order. The reader only shows the current row during
        /// each call, so the action must copy out any values it needs. The reader and command are
        /// disposed after the last row, or at once if the action throws.
        /// </summary>
        public void ExecuteReader(string sql, Action<IDataReader> action)
        {
            using (IDbCommand command = CreateCommand(sql))
            using (IDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    action(reader);
                }
            }
        }

        /// <summary>
        /// Runs nothing until the result is enumerated, and each enumeration runs the query again.
        /// The reader stays open between yields until the loop ends or the enumerator is disposed,
        /// so callers must finish or dispose the enumeration to release it.
        /// </summary>
        public IEnumerable<T> ExecuteReader<T>(string sql, Func<IDataReader, T> selector)
        {
            using (var command = CreateCommand(sql))
            using (IDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    yield return selector(reader);
                }
            }
        }

        /// <summary>
        /// Hands the caller an unexecuted command so it can add parameters and choose how to
        /// execute it. The command is disposed as soon as the action returns.
        /// </summary>
        public void WithCommand(string sql, Action<IDbCommand> action)
        {
            using (var command = CreateCommand(sql))
            {
                action(command);
            }
        }

        /// <summary>
        /// Returns the first column of the first row. It returns null when there are no rows and
        /// DBNull when that value is SQL NULL.
        /// </summary>
        public object ExecuteScalar(string sql)
        {
            using (var command = CreateCommand(sql))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Returns the number of affected rows, which ADO.NET reports as -1 for statements that
        /// change no rows, such as DDL.
        /// </summary>
        public int ExecuteNonQuery(string sql)
        {
            using (var command = CreateCommand(sql))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Only the first result set is returned. If the SQL yields no result set, Fill adds no
        /// table, and Tables[0] throws.
        /// </summary>
        public DataTable GetDataTable(string sql)
        {
            var ds = new DataSet();
            using (var command = CreateCommand(sql))
            {
                var da = CreateDataAdapter(command);
                da.Fill(ds);
            }

            return ds.Tables[0];
        }
    }
}

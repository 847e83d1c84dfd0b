/*
 * Builds and runs row-level SQL against the database table that matches one DataTable: insert,
 * update, and an existence check by primary key. It also removes in bulk the rows that are missing
 * from a given set. The insert, update and exists commands are built from the DataTable's columns
 * and primary key on first use, then reused for every later row passed with them to an IDBWriter.
 * DeleteOrphans builds its SQL on each call and stages the keys to keep in a temporary table.
 * Subclasses can change the statements by overriding the virtual builders or BuildWhereClause.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using CALVILIO.POS.Infrastructure.Extensions;
using System.Linq;
using System.Text;

namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public class SqlOperations
    {
        /// <summary>
        /// Exists and Update need a non-empty PrimaryKey, because their WHERE clause is built only
        /// from it.
        /// </summary>
        protected readonly DataTable table;
        protected readonly bool identityInsertEnabled;
        /// <summary>
        /// Each command is built on first Value access and then reused, so later changes to the
        /// table's columns are not picked up.
        /// </summary>
        private readonly Lazy<SqlCommand>
            insertCommand,
            existsCommand,
            updateCommand;

        public SqlOperations(DataTable table, bool identityInsertEnabled = true)
        {
            this.table = table;
            this.identityInsertEnabled = identityInsertEnabled;
            this.insertCommand = new Lazy<SqlCommand>(() => this.CreateInsertCommand());
            this.updateCommand = new Lazy<SqlCommand>(() => this.CreateUpdateCommand());
            this.existsCommand = new Lazy<SqlCommand>(() => this.CreateExistsCommand());
        }

        public string TableName { get { return table.TableName; } }

        public int Update(IDBWriter writer, DataRow row)
        {
            // A row whose columns are all its key (a link table's) has nothing to set: it is as it is.
            if (table.PrimaryKey.Length == table.Columns.Count)
                return 0;
            // Returns the writer's result for the update; without the guard above, the SET list
            // would be empty.
            return writer.ExecuteNonQuery(updateCommand.Value, row);
        }

        public int Insert(IDBWriter writer, DataRow row)
        {
            return writer.ExecuteNonQuery(insertCommand.Value, row);
        }

        /// <summary>
        /// With identityInsertEnabled false, the insert ends in select scope_identity(), which SQL
        /// Server returns as decimal; ChangeType turns 42.0 into 42 when T is int. Only in that
        /// mode does the result carry the new id.
        /// </summary>
        public T InsertAndGetId<T>(IDBWriter writer, DataRow row)
        {
            return (T)Convert.ChangeType(writer.ExecuteScalar(insertCommand.Value, row), typeof(T));
        }

        public bool Exists(IDBWriter writer, DataRow row)
        {
            // The command runs count(*) over the rows with this row's key, so any count above zero
            // means the row is present.
            return Convert.ToInt32(writer.ExecuteScalar(existsCommand.Value, row)) > 0;
        }

        /// <summary>
        /// Keeps the rows whose key appears in rowsToKeep and removes the rest, either by hard
        /// delete or by stamping DeletionDate, and returns the count from that step. #temp is a
        /// local temporary table visible only to the session that created it, so the create, bulk
        /// copy, delete and drop must all run on one connection.
        /// </summary>
        public int DeleteOrphans(IDBWriter writer, DataRow[] rowsToKeep)
        {
            StringBuilder cmdCreateTempTable = new StringBuilder();
            cmdCreateTempTable.AppendFormat("create table #temp (");
            // #temp gets one column per key column, with the same name and a SQL type mapped from
            // the column's .NET type.
            cmdCreateTempTable.Append(table.PrimaryKey.Select(x => string.Format("{0} {1}", x.ColumnName.ToSqlName(), x.DataType.FormatSqlType())).Join(","));
            cmdCreateTempTable.Append(")");
            writer.ExecuteNonQuery(cmdCreateTempTable.ToString());

            // Only the key columns of each kept row are copied.
            writer.BulkCopy(rowsToKeep, "tempdb..#temp", table.PrimaryKey.Select(x => x.ColumnName).ToArray());

            StringBuilder cmdDeleteOrphans = new StringBuilder();
            // The column name must match "DeletionDate" exactly, case included.
            bool withSoftDelete = table.Columns.Cast<DataColumn>().Any(x => x.ColumnName == "DeletionDate");
            string firstStep = withSoftDelete ?
                string.Format("update theTable set DeletionDate = getdate() from {0} theTable  ", table.TableName.ToSqlName()) :
                string.Format("delete theTable from {0} theTable ", table.TableName.ToSqlName());
            cmdDeleteOrphans.Append(firstStep).Append(" where ");
            // Rows that are already soft-deleted keep their earlier DeletionDate and are not
            // counted again.
            if (withSoftDelete)
                cmdDeleteOrphans.Append(" theTable.DeletionDate is null and ");
            // If rowsToKeep is empty, #temp is empty, so every row (or every row not yet
            // soft-deleted) is removed. A key of (ShopId, Code) gives "t.ShopId = theTable.ShopId
            // and t.Code = theTable.Code", with the names formatted by ToSqlName.
            cmdDeleteOrphans.Append("not exists (")
                .Append("    select 1 from #temp t where ")
                .Append(table.PrimaryKey.Select(col => string.Format("t.{0} = theTable.{0}", col.ColumnName.ToSqlName())).Join(" and "))
                .Append(")");
            int ret = writer.ExecuteNonQuery(cmdDeleteOrphans.ToString());

            // Dropping the table lets a later call on the same session create #temp again.
            writer.ExecuteNonQuery("drop table #temp");

            return ret;
        }

        protected virtual string BuildWhereClause()
        {
            // A key of (Id) gives "Id = " followed by Id's parameter, with names from ToSqlName
            // and ToSqlParam; a key with several columns is joined with AND.
            return table.PrimaryKey.Select(FormatAsColumnAndParam).Join(" AND ");
        }

        protected static string FormatAsColumnAndParam(DataColumn column)
        {
            return string.Format("{0} = {1}", column.ColumnName.ToSqlName(), column.ColumnName.ToSqlParam());
        }

        private string JoinNonPrimaryKeyPairs(string separator)
        {
            // Every non-key column, in table order, becomes a "column = parameter" pair; the
            // result serves as the SET list.
            return table.Columns.Cast<DataColumn>().Except(table.PrimaryKey).Select(FormatAsColumnAndParam).Join(separator);
        }

        protected virtual SqlCommand CreateExistsCommand()
        {
            SqlCommand ret = new SqlCommand();
            StringBuilder sb = new StringBuilder();
            sb.Append("select count(*) from ").Append(table.TableName.ToSqlName());
            sb.Append(" where ");
            sb.Append(BuildWhereClause());
            ret.CommandText = sb.ToString();
            // A parameter is added for every column, not only for the key columns the WHERE clause
            // uses.
            foreach (DataColumn column in table.Columns)
            {
                ret.AddParameterFor(column);
            }
            return ret;
        }

        protected virtual SqlCommand CreateUpdateCommand()
        {
            SqlCommand ret = new SqlCommand();
            StringBuilder sb = new StringBuilder();
            sb.Append("update ").Append(table.TableName.ToSqlName()).Append(" set ");
            sb.Append(JoinNonPrimaryKeyPairs(", "));
            sb.Append(" where ");
            sb.Append(BuildWhereClause());
            ret.CommandText = sb.ToString();
            foreach (DataColumn column in table.Columns)
            {
                ret.AddParameterFor(column);
            }
            return ret;
        }

        protected virtual SqlCommand CreateInsertCommand()
        {
            SqlCommand ret = new SqlCommand();
            StringBuilder sb = new StringBuilder();
            sb.Append("insert into ").Append(table.TableName.ToSqlName()).Append(" (");
            // Identity columns are left out only when identityInsertEnabled is false, so the
            // database generates the value that scope_identity then returns.
            Func<DataColumn, bool> filter = x => !x.AutoIncrement || this.identityInsertEnabled;
            sb.Append(table.Columns.Cast<DataColumn>().Where(filter).Select(x => x.ColumnName.ToSqlName()).Join(", "));
            sb.Append(") values (");
            sb.Append(table.Columns.Cast<DataColumn>().Where(filter).Select(x => x.ColumnName.ToSqlParam()).Join(", "));
            sb.Append(")");
            // For columns Id (AutoIncrement) and Name with identityInsertEnabled false, the text
            // is "insert into T (Name) values (Name's parameter); select scope_identity()".
            if (!this.identityInsertEnabled)
                sb.Append("; select scope_identity()");
            ret.CommandText = sb.ToString();
            // Parameters follow the same filter, so a left-out identity column gets none.
            foreach (DataColumn column in table.Columns.Cast<DataColumn>().Where(filter))
            {
                ret.AddParameterFor(column);
            }
            return ret;
        }
    }
}

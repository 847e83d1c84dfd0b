/*
 * SQL Server implementation of the schema helpers that migrations use. Commands built here come
 * from CreateCommand, which binds them to the connection and transaction given at construction, so
 * all work through one context commits or rolls back together. SQL text is built by interpolation:
 * values inside quoted literals go through EscapeLiteral, while table, column and constraint names
 * are wrapped in brackets. Existence checks query information_schema or system views and count the
 * matches.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using Microsoft.Data.SqlClient;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Impl;

internal class StandardDBContext : DBContext
{
    private readonly SqlConnection connection;
    private readonly SqlTransaction transaction;

    public StandardDBContext(SqlConnection connection,SqlTransaction transaction) 
    {
        Check.Require(connection != null, "connection debe ser != null");
        Check.Require(transaction != null, "transaction debe ser != null");

        this.connection = connection;
        this.transaction = transaction;
    }

    /// <summary>
    /// Single quotes are doubled so the value stays inside one T-SQL string literal, so O'Neil
    /// becomes O''Neil; null becomes an empty string.
    /// </summary>
    private static string EscapeLiteral(string value)
    {
        return (value ?? "").Replace("'", "''");
    }

    public override void AddParameterWithValue(IDbCommand command, string name, object value)
    {
        ((SqlCommand)command).Parameters.AddWithValue(name, value);
    }

    /// <summary>
    /// information_schema.columns is searched by table and column name without a schema filter, and
    /// the result is true only when exactly one row matches.
    /// </summary>
    public override bool ExistsColumn(string table, string column)
    {
        var sql = $@"
	select count(*)
	from information_schema.columns
	where table_name = '{EscapeLiteral(table)}' and column_name = '{EscapeLiteral(column)}'";

        var exists = Convert.ToInt32(ExecuteScalar(sql));

        return exists == 1;
    }


    /// <summary>
    /// The existence check makes repeated calls a no-op instead of an error.
    /// </summary>
    public override void RemoveColumn(string table, string column)
    {
        var sql = $@"
				if exists (select * from information_schema.columns
						   where table_name = '{EscapeLiteral(table)}' and column_name = '{EscapeLiteral(column)}')
				begin
					alter table [{table}] drop column [{column}]
				end";

        ExecuteNonQuery(sql);
    }

    public override void RenameColumn(string table, string oldColumnName, string newColumnName)
    {
        // sp_rename takes 'Table.Old' and the bare new name, for example 'Ticket.Total', 'Amount',
        // 'COLUMN'.
        var sql = $"EXEC sp_rename '{EscapeLiteral(table)}.{EscapeLiteral(oldColumnName)}', '{EscapeLiteral(newColumnName)}', 'COLUMN'";

        ExecuteNonQuery(sql);
    }

    public override bool ExistsTable(string tableName)
    {
        var sql = $@"
				select count(table_name) 
				from information_schema.tables 
				where table_name = '{EscapeLiteral(tableName)}'";

        var exists = Convert.ToInt32(ExecuteScalar(sql));

        return exists == 1;
    }

    /// <summary>
    /// The table is dropped only when it exists, so dropping a missing table does nothing.
    /// </summary>
    public override void DeleteTable(string tableName)
    {
        var sql = $@"
				if exists ( select table_name 
							from information_schema.tables 
							where table_name = '{EscapeLiteral(tableName)}')
				begin
					drop table [{tableName}]
				end";

        ExecuteNonQuery(sql);
    }

    public override string GetPrimaryKeyName(string tableName)
    {
        var sql = $@"
				select constraint_name 
				from information_schema.table_constraints
				where constraint_type = 'PRIMARY KEY' and table_name = '{EscapeLiteral(tableName)}'";

        return Convert.ToString(ExecuteScalar(sql));
    }

    public override void DropConstraint(string tableName, string constraintName)
    {
        var sql = $"alter table [{tableName}] drop constraint [{constraintName}]";

        ExecuteNonQuery(sql);
    }

    /// <summary>
    /// The key is named PK__ plus the table name, for example PK__Ticket.
    /// </summary>
    public override void AddPrimaryKey(string tableName, params string[] columns)
    {
        AddNamedPrimaryKey(tableName, "PK__{0}".F(tableName), columns);
    }

    public override void AddNamedPrimaryKey(string tableName, string primaryKeyName, params string[] columns)
    {
        // Each column name is bracketed, so A and B become [A], [B].
        var columnList = string.Join(", ", columns.Select(c => "[{0}]".FormatWith(c)).ToArray());

        var sql = $"alter table [{tableName}] add constraint {primaryKeyName} primary key ({columnList})";

        ExecuteNonQuery(sql);
    }

    public override string[] GetUniqueKeys(string table)
    {
        return this.ExecuteReader($@"
select 
	tc.constraint_name as constraint_name
from 
	information_schema.table_constraints tc
where 
	tc.table_name = '{EscapeLiteral(table)}' and 
	tc.constraint_type = 'UNIQUE'",
            reader => reader["constraint_name"].ToString())
            .ToArray();
    }

    public override void AddForeignKey(string foreignKeyName, string fromTable, string fromColumn, string toTable)
    {
        var sql = $"alter table [{fromTable}] add constraint {foreignKeyName} foreign key ([{fromColumn}]) references [{toTable}]";

        ExecuteNonQuery(sql);
    }

    public override bool ExistsForeignKey(string tableName, string foreignKeyName)
    {
        var sql = $@"
select count(*)
from information_schema.table_constraints
where constraint_type = 'FOREIGN KEY' and table_name = '{EscapeLiteral(tableName)}' and constraint_name = '{EscapeLiteral(foreignKeyName)}'";

        var exists = Convert.ToInt32(ExecuteScalar(sql));

        return exists == 1;
    }

    public override void RenameConstraint(string originalName, string newName)
    {
        var sql = $@"
				if exists (select constraint_name 
						   from information_schema.table_constraints 
						   where constraint_name = '{EscapeLiteral(originalName)}')
				begin
					exec sp_rename '{EscapeLiteral(originalName)}', '{EscapeLiteral(newName)}'
				end";

        ExecuteNonQuery(sql);
    }

    public override void RenameTable(string originalName, string newName)
    {
        string sql = $"EXEC sp_rename '{EscapeLiteral(originalName)}', '{EscapeLiteral(newName)}'";

        ExecuteNonQuery(sql);
    }

    public override void AddNullColumn(string table, string column, string columnType)
    {
        string sql = $"alter table [{table}] add [{column}] {columnType} null";

        ExecuteNonQuery(sql);
    }

    /// <summary>
    /// The column is added as nullable, the default is written into every existing row through a
    /// parameter, and only then is the column made NOT NULL; that ALTER would fail while existing
    /// rows held NULL. The default is not kept as a column default, so later inserts must set the
    /// column.
    /// </summary>
    public override void AddNotNullColumn(string table, string column, string columnType, object defaultValue)
    {
        AddNullColumn(table, column, columnType);

        string sql = $"update [{table}] set [{column}] = @value";

        using (IDbCommand cmd = CreateCommand(sql))
        {
            AddParameterWithValue(cmd, "@value", defaultValue);
            cmd.ExecuteNonQuery();
        }

        sql = $"alter table [{table}] alter column [{column}] {columnType} not null";

        ExecuteNonQuery(sql);
    }

    public override void AlterColumnType(string table, string columnName, string columnType)
    {
        string sql = $"alter table [{table}] alter column [{columnName}] {columnType}";

        ExecuteNonQuery(sql);
    }

    /// <summary>
    /// A missing DBVersion table is created with one row seeded to 0.0.0; the update then sets
    /// every row, and the varchar(10) column limits how long a version string can be.
    /// </summary>
    public override void SetDBVersion(string dbVersion)
    {
        if (!ExistsTable("DBVersion"))
        {
            ExecuteNonQuery("create table DBVersion ([version] varchar(10) not null)");
            ExecuteNonQuery("insert into DBVersion values('0.0.0')");
        }

        ExecuteNonQuery("update DBVersion set [Version] = '{0}'".FormatWith(EscapeLiteral(dbVersion)));
    }

    public override bool ExistsIndex(string index)
    {
        // sysindexes is searched by index name alone, without a table filter.
        var sql = $"select count(*) from sysindexes where [Name] = '{EscapeLiteral(index)}'";

        var exists = Convert.ToInt32(ExecuteScalar(sql));

        return exists == 1;
    }

    public override void CreateIndex(string index, string table, params string[] columns)
    {
        var columnList = string.Join(", ", columns.Select(x => $"[{x}]").ToArray());

        var sql = $"create index [{index}] on [{table}]({columnList})";

        ExecuteNonQuery(sql);
    }

    /// <summary>
    /// Reading the version can also write: on a database without DBVersion it creates the table
    /// first, so the first call returns 0.0.0.
    /// </summary>
    public override string GetDBVersion()
    {
        // ReSharper disable once InvertIf
        if (!ExistsTable("DBVersion"))
        {
            SetDBVersion("0.0.0");

        }

        return Convert.ToString(ExecuteScalar("select [Version] from DBVersion"));
    }

    public override void DropView(string view)
    {
        ExecuteNonQuery("drop view [{0}]".F(view));
    }

    public override void DropFunction(string fn)
    {
        ExecuteNonQuery("drop function [{0}]".F(fn));
    }

    public override IEnumerable<string> GetAllViews()
    {
        // ToArray reads all rows before returning, so callers can drop views on the same
        // connection while they loop.
        return this.ExecuteReader("select table_name from information_schema.views",
            reader => reader["table_name"].ToString())
            .ToArray();
    }

    public override IEnumerable<string> GetAllFunctions()
	{
		// The LIKE on type_desc matches every kind of function SQL Server lists, whether scalar,
		// inline or table-valued.
		return this.ExecuteReader("select name from sys.objects where upper(type_desc) like '%FUNCTION%'",
			reader => reader["name"].ToString())
			.ToArray();
    }

    /// <summary>
    /// The transaction must be bound: SqlClient rejects a command on a connection with a pending
    /// local transaction unless the command carries that transaction.
    /// </summary>
    protected override IDbCommand CreateCommand(string sql)
    {
        return new SqlCommand(sql, connection, transaction) 
            {CommandTimeout = COMMAND_TIMEOUT};
    }

    protected override IDbDataAdapter CreateDataAdapter(IDbCommand command)
    {
        // The cast works only for a SqlCommand, such as one made by CreateCommand.
        return new SqlDataAdapter((SqlCommand) command);
    }
}

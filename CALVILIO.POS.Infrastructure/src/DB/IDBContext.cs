/*
 * Wraps database access in three groups. The first runs SQL for a scalar, an affected-row count or
 * a DataTable. The second inspects and changes the schema, covering tables, columns, keys,
 * constraints, indexes and a stored DB version. The third gives callback access to data readers
 * and commands with parameters, and a final set lists unique keys, views and functions and drops
 * views and functions.
 */
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB
{
    public interface IDBContext
    {
        #region execute sql code (database-agnostic)

        object ExecuteScalar(string sql);
        
        int ExecuteNonQuery(string sql);

        DataTable GetDataTable(string sql);

        #endregion

        #region methods to query meta info about schema

        /// <summary>
        /// These existence checks go with the add, remove and rename methods below, so a caller can
        /// test for a table, column, key or index before changing the schema.
        /// </summary>
        bool ExistsColumn(string table, string column);
        bool ExistsTable(string tableName);
        string GetPrimaryKeyName(string tableName);
        bool ExistsForeignKey(string tableName, string foreignKeyName);
        
        void RemoveColumn(string table, string column);
        void DeleteTable(string tableName);
        void DropConstraint(string tableName, string constraintName);
        void AddPrimaryKey(string tableName, params string[] columns);
        void RenameConstraint(string originalName, string newName);
        void RenameTable(string originalName, string newName);
        
        void RenameColumn(string table, string oldColumnName, string newColumnName);
        void AlterColumnType(string table, string columnName, string columnType);
        void AddNullColumn(string table, string column, string columnType);
        void AddNotNullColumn(string table, string column, string columnType, object defaultValue);
        /// <summary>
        /// The DB version is stored and read back as a string through GetDBVersion.
        /// </summary>
        void SetDBVersion(string dbVersion);
        bool ExistsIndex(string index);
        void CreateIndex(string index, string table, params string[] columns);
        void AddNamedPrimaryKey(string tableName, string primaryKeyName, params string[] columns);
        void AddForeignKey(string foreignKeyName, string fromTable, string fromColumn, string toTable);
        string GetDBVersion();

        #endregion

        #region sql connection / command / datareader manipulation and execution

        /// <summary>
        /// The action form works on the open reader directly; the generic form maps rows through
        /// the selector into a sequence of results.
        /// </summary>
        void ExecuteReader(string sql, Action<IDataReader> action); 
        
        IEnumerable<T> ExecuteReader<T>(string sql, Func<IDataReader, T> selector);

        /// <summary>
        /// WithCommand supplies a command for the SQL; AddParameterWithValue attaches parameters to
        /// that command inside the callback.
        /// </summary>
        void WithCommand(string sql, Action<IDbCommand> action);   
        
        void AddParameterWithValue(IDbCommand command, string name, object value);

        #endregion

        string[] GetUniqueKeys(string table);
        /// <summary>
        /// View and function names returned here are plain strings of the kind that DropView and
        /// DropFunction take.
        /// </summary>
        IEnumerable<string> GetAllViews();
        IEnumerable<string> GetAllFunctions();
        void DropView(string view);
        void DropFunction(string fn);
    }
}

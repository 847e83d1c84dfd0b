// Stand-in for Microsoft.Data.SqlClient.SqlBulkCopy (SQL Server over PostgreSQL): writes the rows
// with multi-row INSERTs on the given connection and transaction. As with SQL Server, identity
// columns get new values unless KeepIdentity is set.
using System.Data;
using System.Text;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlBulkCopy : IDisposable
    {
        private const int MaxParametersPerInsert = 2000;

        private readonly SqlConnection connection;
        private readonly SqlBulkCopyOptions options;
        private readonly SqlTransaction transaction;

        public SqlBulkCopy(SqlConnection connection, SqlBulkCopyOptions copyOptions, SqlTransaction externalTransaction)
        {
            this.connection = connection ?? throw new ArgumentNullException(nameof(connection));
            options = copyOptions;
            transaction = externalTransaction;
        }

        public int BulkCopyTimeout { get; set; } = 30;

        public string DestinationTableName { get; set; }

        public SqlBulkCopyColumnMappingCollection ColumnMappings { get; } = new SqlBulkCopyColumnMappingCollection();

        public void WriteToServer(DataRow[] rows)
        {
            if (string.IsNullOrEmpty(DestinationTableName))
                throw new InvalidOperationException("The DestinationTableName property must be set before calling this method.");
            if (rows.Length == 0)
                return;
            if (connection.State != ConnectionState.Open)
                connection.Open();

            var sourceTable = rows[0].Table;
            var mappings = ColumnMappings.Count > 0
                ? ColumnMappings.Cast<SqlBulkCopyColumnMapping>().Select(m => (Source: m.SourceColumn, Destination: m.DestinationColumn)).ToList()
                : sourceTable.Columns.Cast<DataColumn>().Select(c => (Source: c.ColumnName, Destination: c.ColumnName)).ToList();

            if ((options & SqlBulkCopyOptions.KeepIdentity) == 0)
            {
                var identity = IdentityColumns();
                mappings = mappings.Where(m => !identity.Contains(m.Destination.ToLowerInvariant())).ToList();
            }
            if (mappings.Count == 0)
                return;

            var rowsPerInsert = Math.Max(1, MaxParametersPerInsert / mappings.Count);
            var columnList = string.Join(", ", mappings.Select(m => "[" + m.Destination.Replace("]", "]]") + "]"));

            for (var start = 0; start < rows.Length; start += rowsPerInsert)
            {
                var chunk = rows.Skip(start).Take(rowsPerInsert).ToArray();
                using (var cmd = new SqlCommand { Connection = connection, Transaction = transaction, CommandTimeout = BulkCopyTimeout })
                {
                    var sql = new StringBuilder("insert into ").Append(DestinationTableName).Append(" (").Append(columnList).Append(") values ");
                    for (var r = 0; r < chunk.Length; r++)
                    {
                        sql.Append(r == 0 ? "(" : ", (");
                        for (var c = 0; c < mappings.Count; c++)
                        {
                            var name = "@b" + r + "_" + c;
                            sql.Append(c == 0 ? "" : ", ").Append(name);
                            var value = chunk[r][mappings[c].Source];
                            cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
                        }
                        sql.Append(')');
                    }
                    cmd.CommandText = sql.ToString();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>The destination's identity (or serial) columns, lower case.</summary>
        private HashSet<string> IdentityColumns()
        {
            var result = new HashSet<string>();
            var table = DestinationTableName.Split('.').Last().Trim('[', ']', '"').ToLowerInvariant();
            using (var cmd = new SqlCommand("select column_name from information_schema.columns where table_schema = current_schema() and table_name = @t and (is_identity = 'YES' or column_default ilike 'nextval%')", connection, transaction))
            {
                cmd.Parameters.AddWithValue("@t", table);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        result.Add(reader.GetString(0));
                }
            }
            return result;
        }

        public void Dispose() { }
    }
}

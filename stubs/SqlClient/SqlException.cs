// Stand-in for Microsoft.Data.SqlClient.SqlException (SQL Server over PostgreSQL): carries the
// PostgreSQL error under the SQL Server error number and class that the callers test for.
using System.Data.Common;
using Npgsql;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlException : DbException
    {
        private readonly SqlErrorCollection errors;

        internal SqlException(string message, int number, byte errorClass, Exception inner = null)
            : base(message, inner)
        {
            errors = new SqlErrorCollection();
            errors.Add(new SqlError(number, 0, errorClass, message));
        }

        public SqlErrorCollection Errors => errors;

        /// <summary>
        /// The SQL Server number for a PostgreSQL error: login 18456, unknown database 4060, server
        /// not reached -1, deadlock 1205, timeout -2, unique key 2627, foreign key 547, ...
        /// </summary>
        internal static SqlException From(Exception ex)
        {
            if (ex is PostgresException pg)
            {
                var (number, cls) = pg.SqlState switch
                {
                    "28P01" or "28000" => (18456, (byte)14),
                    "3D000" => (4060, (byte)11),
                    "40P01" => (1205, (byte)13),
                    "40001" => (1205, (byte)13),
                    "57014" => (-2, (byte)11),
                    "23505" => (2627, (byte)14),
                    "23503" => (547, (byte)16),
                    "23502" => (515, (byte)16),
                    "23514" => (547, (byte)16),
                    "42P01" => (208, (byte)16),
                    "42703" => (207, (byte)16),
                    "42P04" => (1801, (byte)16),
                    "42601" => (102, (byte)15),
                    "22001" => (8152, (byte)16),
                    "22012" => (8134, (byte)16),
                    "53300" => (-1, (byte)20),
                    _ => (50000, (byte)16),
                };
                var message = pg.MessageText + (string.IsNullOrEmpty(pg.Detail) ? "" : " " + pg.Detail);
                if (!string.IsNullOrEmpty(pg.ConstraintName))
                    message += " (" + pg.ConstraintName + ")";
                return new SqlException(message, number, cls, ex);
            }
            if (ex is NpgsqlException npg)
            {
                if (npg.InnerException is TimeoutException || npg.Message.IndexOf("timeout", StringComparison.OrdinalIgnoreCase) >= 0)
                    return new SqlException("Execution Timeout Expired. " + npg.Message, -2, 11, ex);
                // the server was not reached: refused, unknown host, network failure
                return new SqlException("A network-related error occurred while establishing a connection to the server. " + npg.Message, -1, 20, ex);
            }
            return new SqlException(ex.Message, 50000, 16, ex);
        }
    }
}

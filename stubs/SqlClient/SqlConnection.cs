// SQL Server stand-in over PostgreSQL: Microsoft.Data.SqlClient.SqlConnection.
//
// SQL Server cannot run here (and the served SqlClient for .NET Framework needs Windows' native
// network library), so this assembly, named Microsoft.Data.SqlClient, gives the project's callers
// the SqlClient members they use and does the work on a PostgreSQL server through Npgsql:
// SqlConnectionStringBuilder turns the SQL Server style connection string into an Npgsql one,
// SqlCommand hands each T-SQL batch through TSqlTranslator, PostgreSqlCompat installs in each
// database the T-SQL functions and catalog views PostgreSQL lacks, and SqlClientPostgreSqlDriver
// lets NHibernate (with its PostgreSQL dialect) run its SQL through the same classes.
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlConnection : DbConnection
    {
        private string connectionString = "";
        private NpgsqlConnection inner;

        static SqlConnection()
        {
            // SQL Server's datetime has no time zone: every DateTime goes to "timestamp" as it is.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        }

        public SqlConnection() { }

        public SqlConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get => connectionString;
            set
            {
                if (State != ConnectionState.Closed)
                    throw new InvalidOperationException("The ConnectionString property cannot be changed while the connection is open.");
                // parsed now, so a bad string fails here as with SqlClient
                new SqlConnectionStringBuilder(value ?? "");
                connectionString = value ?? "";
                inner?.Dispose();
                inner = null;
            }
        }

        public override string Database => inner?.State == ConnectionState.Open ? inner.Database : new SqlConnectionStringBuilder(connectionString).InitialCatalog;

        public override string DataSource => new SqlConnectionStringBuilder(connectionString).DataSource;

        public override string ServerVersion => Inner.PostgreSqlVersion.ToString();

        public override ConnectionState State => inner?.State ?? ConnectionState.Closed;

        internal string NpgsqlConnectionString => new SqlConnectionStringBuilder(connectionString).ToNpgsql();

        internal NpgsqlConnection Inner
        {
            get
            {
                if (inner == null)
                {
                    try
                    {
                        inner = new NpgsqlConnection(NpgsqlConnectionString);
                    }
                    catch (ArgumentException ex)
                    {
                        throw new ArgumentException(ex.Message, ex);
                    }
                }
                return inner;
            }
        }

        public override void Open()
        {
            if (string.IsNullOrEmpty(connectionString))
                throw new InvalidOperationException("The ConnectionString property has not been initialized.");
            try
            {
                Inner.Open();
                PostgreSqlCompat.Ensure(inner);
            }
            catch (NpgsqlException ex)
            {
                throw SqlException.From(ex);
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                throw new SqlException("A network-related error occurred while establishing a connection to the server. " + ex.Message, -1, 20, ex);
            }
        }

        public override void Close() => inner?.Close();

        public override void ChangeDatabase(string databaseName)
        {
            var builder = new SqlConnectionStringBuilder(connectionString) { InitialCatalog = databaseName };
            var wasOpen = State == ConnectionState.Open;
            Close();
            inner?.Dispose();
            inner = null;
            connectionString = builder.ConnectionString;
            if (wasOpen)
                Open();
        }

        public new SqlTransaction BeginTransaction() => BeginTransaction(IsolationLevel.Unspecified);

        public new SqlTransaction BeginTransaction(IsolationLevel iso) => (SqlTransaction)BeginDbTransaction(iso);

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (isolationLevel == IsolationLevel.Unspecified)
                isolationLevel = IsolationLevel.ReadCommitted;
            if (isolationLevel == IsolationLevel.Snapshot)
                isolationLevel = IsolationLevel.RepeatableRead;
            try
            {
                return new SqlTransaction(this, Inner.BeginTransaction(isolationLevel), isolationLevel);
            }
            catch (NpgsqlException ex)
            {
                throw SqlException.From(ex);
            }
        }

        public new SqlCommand CreateCommand() => new SqlCommand { Connection = this };

        protected override DbCommand CreateDbCommand() => CreateCommand();

        public static void ClearAllPools() => NpgsqlConnection.ClearAllPools();

        /// <summary>The server's metadata collections (NHibernate reads the reserved words).</summary>
        public override DataTable GetSchema(string collectionName) => Inner.GetSchema(collectionName);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner?.Dispose();
                inner = null;
            }
            base.Dispose(disposing);
        }
    }
}

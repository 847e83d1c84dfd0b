// Stand-in for Microsoft.Data.SqlClient.SqlTransaction (SQL Server over PostgreSQL): a PostgreSQL
// transaction on the connection's Npgsql connection.
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Microsoft.Data.SqlClient
{
    /// <summary>
    /// Save and Rollback with a savepoint name are not overridden, so they fall to DbTransaction,
    /// which throws NotSupportedException, while SqlClient's SqlTransaction supports savepoints.
    /// </summary>
    public sealed class SqlTransaction : DbTransaction
    {
        private SqlConnection connection;
        private readonly IsolationLevel isolationLevel;

        internal SqlTransaction(SqlConnection connection, NpgsqlTransaction inner, IsolationLevel isolationLevel)
        {
            this.connection = connection;
            Inner = inner;
            this.isolationLevel = isolationLevel;
        }

        internal NpgsqlTransaction Inner { get; }

        public new SqlConnection Connection => connection;

        protected override DbConnection DbConnection => connection;

        public override IsolationLevel IsolationLevel => isolationLevel;

        public override void Commit()
        {
            try
            {
                Inner.Commit();
                connection = null;
            }
            catch (NpgsqlException ex)
            {
                throw SqlException.From(ex);
            }
        }

        public override void Rollback()
        {
            try
            {
                Inner.Rollback();
                connection = null;
            }
            catch (NpgsqlException ex)
            {
                throw SqlException.From(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}

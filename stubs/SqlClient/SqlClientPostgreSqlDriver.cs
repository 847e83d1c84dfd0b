// Stand-in part (SQL Server over PostgreSQL): the NHibernate driver for hibernate.cfg.xml
// (connection.driver_class = "Microsoft.Data.SqlClient.SqlClientPostgreSqlDriver,
// Microsoft.Data.SqlClient", with NHibernate's PostgreSQL dialect). Its connections and commands
// are this assembly's SqlConnection and SqlCommand, so the SQL NHibernate sends, including the
// project's raw T-SQL (CreateSQLQuery), goes through the same translator, and the callers that cast
// session.Connection to SqlConnection get one.
using System.Data;
using System.Data.Common;
using NHibernate.Driver;
using NHibernate.SqlTypes;

namespace Microsoft.Data.SqlClient
{
    public class SqlClientPostgreSqlDriver : DriverBase
    {
        public override DbConnection CreateConnection() => new SqlConnection();

        public override DbCommand CreateCommand() => new SqlCommand();

        /// <summary>Parameters are written @p0, @p1, ... as in T-SQL.</summary>
        public override bool UseNamedPrefixInSql => true;

        public override bool UseNamedPrefixInParameter => true;

        public override string NamedPrefix => "@";

        public override bool SupportsMultipleOpenReaders => false;

        protected override bool SupportsPreparingCommands => false;

        public override bool RequiresTimeSpanForTime => true;

        protected override void InitializeParameter(DbParameter dbParam, string name, SqlType sqlType)
        {
            base.InitializeParameter(dbParam, name, sqlType);
            if (sqlType.DbType == DbType.Currency)
                dbParam.DbType = DbType.Decimal;
        }
    }
}

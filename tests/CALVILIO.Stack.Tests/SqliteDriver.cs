using System.Data.Common;
using Microsoft.Data.Sqlite;
using NHibernate.Driver;

namespace CALVILIO.Stack.Tests
{
    /// <summary>
    /// NHibernate driver over Microsoft.Data.Sqlite, for tests that need a real database.
    /// </summary>
    public class SqliteDriver : DriverBase
    {
        public override DbConnection CreateConnection() => new SqliteConnection();

        public override DbCommand CreateCommand() => new SqliteCommand();

        public override bool UseNamedPrefixInSql => true;

        public override bool UseNamedPrefixInParameter => true;

        public override string NamedPrefix => "@";

        public override bool SupportsMultipleOpenReaders => false;
    }
}

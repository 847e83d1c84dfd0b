/*
 * Runs DBUpdater and single migrations against FakeDBContext, which answers schema questions from
 * preset table and column names and records every statement and schema change asked of it.
 * FakeGateway hands each command block straight to that context. Tests set a starting version, let
 * the updater or migrations run, and then read the stamped versions and recorded operations.
 * Because the updater rebuilds views from the persistence assembly after migrating, tests that
 * reach that step expect an exception.
 */
using System.Data;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.DB.Impl.Migrations;
using Xunit;

namespace CALVILIO.POS.Infrastructure.Tests
{
    public class DBUpdaterTests
    {
        [Fact]
        public void Update_runs_the_pending_migrations_in_version_order_skipping_those_whose_marker_exists()
        {
            // Starting at 870.0.0 leaves 871, 872 and 873 pending.
            var db = new FakeDBContext("870.0.0");
            // The marker of Migration_871_0_0: its column is there, so only its version is stamped.
            db.Columns.Add("Product.AutomaticLotNeverExpire");
            var reports = new List<string>();
            var updater = new DBUpdater(new FakeGateway(db), reports.Add);

            // After the migrations the updater rebuilds the views from the persistence assembly,
            // which these tests do not load.
            Assert.Throws<FileNotFoundException>(() => updater.Update());

            // One stamp per pending migration, in ascending order, even though Update threw
            // afterward.
            Assert.Equal(new[] { "871.0.0", "872.0.0", "873.0.0" }, db.StampedVersions);
            Assert.DoesNotContain(db.Operations, x => x.StartsWith("AddNullColumn Product.AutomaticLotNeverExpire"));
            // The other pending migrations ran their SQL: two statements altering ScaleSaleItem
            // and one setting CanBePurchased.
            Assert.Equal(2, db.Operations.Count(x => x.Contains("ALTER TABLE ScaleSaleItem")));
            Assert.Contains(db.Operations, x => x.Contains("set CanBePurchased"));
            // Three messages were reported, as many as the versions stamped.
            Assert.Equal(3, reports.Count);
            // The context keeps the last stamp, so the version reads 873.0.0.
            Assert.Equal(new Version(873, 0, 0), updater.GetDBVersion());
        }

        [Fact]
        public void Update_refuses_a_database_newer_than_the_newest_migration()
        {
            var db = new FakeDBContext("9999.0.0");
            var updater = new DBUpdater(new FakeGateway(db), x => { });

            // A stored version above the newest migration makes Update throw before any migration
            // runs.
            Assert.Throws<ApplicationException>(() => updater.Update());
            // Nothing is stamped, so the refusal came before the first migration.
            Assert.Empty(db.StampedVersions);
        }

        [Fact]
        public void An_up_to_date_database_runs_nothing_and_an_empty_one_is_stamped_with_the_newest_version()
        {
            var db = new FakeDBContext("0.0.0");
            var updater = new DBUpdater(new FakeGateway(db), x => { });

            // The empty database is stamped with the newest version, so Update finds nothing
            // pending.
            updater.SetVersionToEmptyDB();
            // Update returns without the exception the first test expects, so the view rebuild is
            // not reached when nothing is pending.
            updater.Update();

            Assert.Equal(updater.GetMaxMigrationVersion(), updater.GetDBVersion());
            // ToString(3) gives major.minor.build, the form the context stores.
            Assert.Equal(new[] { updater.GetMaxMigrationVersion().ToString(3) }, db.StampedVersions);
            Assert.Empty(db.Operations);
        }

        [Fact]
        public void A_database_still_holding_the_old_audit_column_gets_the_whole_chain_again()
        {
            var db = new FakeDBContext("873.0.0");
            // With this column present, the chain restarts from 0.0.0 even though the database
            // reads 873.0.0.
            db.Columns.Add("AuditEvent.DeletionDate");
            var updater = new DBUpdater(new FakeGateway(db), x => { });

            // The first migrations change the schema through calls this fake only records; the
            // chain restarts from 0.0.0 and runs until the rebuild of views fails.
            Assert.ThrowsAny<Exception>(() => updater.Update());

            // The first two stamps are 0.0.0 and then 0.9.1.
            Assert.Equal("0.0.0", db.StampedVersions.First());
            Assert.Equal("0.9.1", db.StampedVersions.Skip(1).First());
        }

        [Fact]
        public void Migrations_whose_change_is_already_there_only_stamp_their_version()
        {
            // The table and column these migrations would create are already present at 530.0.0.
            var db = new FakeDBContext("530.0.0");
            db.Tables.Add("SmartMenuOrderSettings");
            db.Columns.Add("SmartMenuOrderSettings.AllowSplitPayments");

            // The migrations are called directly, without the updater, so no view rebuild follows.
            new Migration_540_0_0().Up(new FakeGateway(db));
            new Migration_550_0_0().Up(new FakeGateway(db));

            // Each migration stamped its version, and no SQL or schema change was recorded.
            Assert.Equal(new[] { "540.0.0", "550.0.0" }, db.StampedVersions);
            Assert.Empty(db.Operations);
        }

        [Fact]
        public void A_server_with_the_online_account_and_no_additional_users_is_updated_to_870()
        {
            var db = new FakeDBContext("869.0.0");
            // Writes the default server settings file the migration reads: a server installation
            // with the online account module on and its credentials.
            File.WriteAllText(ServerSettingsStore.DefaultSettingsFile, "<ServerSettings><InstallationType>Server</InstallationType>" +
                "<EnableMyAgoraModule>true</EnableMyAgoraModule><MyAgoraUser>ana@example.com</MyAgoraUser><MyAgoraPassword>secret</MyAgoraPassword></ServerSettings>");
            try
            {
                new Migration_870_0_0().Up(new FakeGateway(db));
            }
            finally
            {
                // The file is deleted even if the migration throws, so its settings can't leak
                // into other tests.
                File.Delete(ServerSettingsStore.DefaultSettingsFile);
            }

            Assert.Equal(new[] { "870.0.0" }, db.StampedVersions);
            // Exactly one account row is inserted, and the workplace update follows.
            Assert.Single(db.Operations, x => x.StartsWith("INSERT INTO MyAgoraAccount"));
            Assert.Contains(db.Operations, x => x.StartsWith("UPDATE WORKPLACE SET"));
        }

        /// <summary>
        /// No connection or transaction: commands run at once against the one fake context.
        /// </summary>
        private class FakeGateway : IDBGateway
        {
            private readonly FakeDBContext db;

            public FakeGateway(FakeDBContext db)
            {
                this.db = db;
            }

            public void Execute(Action<IDBContext> commands)
            {
                commands(db);
            }
        }

        /// <summary>
        /// Answers schema questions from the columns and tables it is given and records every
        /// change asked of it.
        /// </summary>
        private class FakeDBContext : IDBContext
        {
            /// <summary>
            /// Mutable, so GetDBVersion returns whatever SetDBVersion last stored.
            /// </summary>
            private string version;

            public FakeDBContext(string version)
            {
                this.version = version;
            }

            /// <summary>
            /// Case-insensitive sets. Columns holds Table.Column keys, as ExistsColumn builds them.
            /// </summary>
            public HashSet<string> Columns { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public HashSet<string> Tables { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            /// <summary>
            /// SQL text and schema helper calls, in the order they were asked.
            /// </summary>
            public List<string> Operations { get; } = new List<string>();
            public List<string> StampedVersions { get; } = new List<string>();

            public string GetDBVersion() => version;

            public void SetDBVersion(string dbVersion)
            {
                version = dbVersion;
                StampedVersions.Add(dbVersion);
            }

            public bool ExistsColumn(string table, string column) => Columns.Contains(table + "." + column);
            public bool ExistsTable(string tableName) => Tables.Contains(tableName);
            /// <summary>
            /// Foreign keys and indexes never exist here, so migrations that check them always go
            /// on to create them.
            /// </summary>
            public bool ExistsForeignKey(string tableName, string foreignKeyName) => false;
            public bool ExistsIndex(string index) => false;
            public string GetPrimaryKeyName(string tableName) => "PK_" + tableName;
            public string[] GetUniqueKeys(string table) => new string[0];
            public IEnumerable<string> GetAllViews() => new string[0];
            public IEnumerable<string> GetAllFunctions() => new string[0];

            /// <summary>
            /// Every SQL call is recorded; queries answer 0, an empty table or an empty reader.
            /// </summary>
            public object ExecuteScalar(string sql) { Operations.Add(sql); return 0; }
            public int ExecuteNonQuery(string sql) { Operations.Add(sql); return 0; }
            public DataTable GetDataTable(string sql) { Operations.Add(sql); return new DataTable(); }
            /// <summary>
            /// The action gets a reader with no rows.
            /// </summary>
            public void ExecuteReader(string sql, Action<IDataReader> action) { Operations.Add(sql); action(new DataTable().CreateDataReader()); }
            public IEnumerable<T> ExecuteReader<T>(string sql, Func<IDataReader, T> selector) { Operations.Add(sql); return new T[0]; }
            /// <summary>
            /// The command action is never called.
            /// </summary>
            public void WithCommand(string sql, Action<IDbCommand> action) { Operations.Add(sql); }
            public void AddParameterWithValue(IDbCommand command, string name, object value) { }

            /// <summary>
            /// Schema changes are recorded as a verb and names; AddNotNullColumn leaves out its
            /// default value.
            /// </summary>
            public void RemoveColumn(string table, string column) => Operations.Add($"RemoveColumn {table}.{column}");
            public void DeleteTable(string tableName) => Operations.Add($"DeleteTable {tableName}");
            public void DropConstraint(string tableName, string constraintName) => Operations.Add($"DropConstraint {tableName}.{constraintName}");
            public void AddPrimaryKey(string tableName, params string[] columns) => Operations.Add($"AddPrimaryKey {tableName}");
            public void RenameConstraint(string originalName, string newName) => Operations.Add($"RenameConstraint {originalName} {newName}");
            public void RenameTable(string originalName, string newName) => Operations.Add($"RenameTable {originalName} {newName}");
            public void RenameColumn(string table, string oldColumnName, string newColumnName) => Operations.Add($"RenameColumn {table}.{oldColumnName} {newColumnName}");
            public void AlterColumnType(string table, string columnName, string columnType) => Operations.Add($"AlterColumnType {table}.{columnName} {columnType}");
            public void AddNullColumn(string table, string column, string columnType) => Operations.Add($"AddNullColumn {table}.{column} {columnType}");
            public void AddNotNullColumn(string table, string column, string columnType, object defaultValue) => Operations.Add($"AddNotNullColumn {table}.{column} {columnType}");
            public void CreateIndex(string index, string table, params string[] columns) => Operations.Add($"CreateIndex {index}");
            public void AddNamedPrimaryKey(string tableName, string primaryKeyName, params string[] columns) => Operations.Add($"AddNamedPrimaryKey {tableName}");
            public void AddForeignKey(string foreignKeyName, string fromTable, string fromColumn, string toTable) => Operations.Add($"AddForeignKey {foreignKeyName}");
            public void DropView(string view) => Operations.Add($"DropView {view}");
            public void DropFunction(string fn) => Operations.Add($"DropFunction {fn}");
        }
    }
}

/*
 * Runs the maintenance job against a new database made for each test and checks its plan and its
 * confirmation step. The constructor creates the database with one table, a primary key and one
 * index, and writes a configuration file the job reads at the default location. Dispose restores
 * the console streams and drops the database. Run feeds the job's console input and captures its
 * output, and IndexFiles reads each index's storage file so a rebuild can be seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using log4net;
using Microsoft.Data.SqlClient;
using Xunit;

namespace DataMaintenance.Tests
{
    /// <summary>
    /// Runs against the local PostgreSQL (bash .ci/postgres) behind the SQL Server stand-in: the
    /// job reads the database from hibernate.cfg.xml beside the program, as the tool does.
    /// </summary>
    public class MaintenanceJobTests : IDisposable
    {
        private const string Server = "Data Source=127.0.0.1;User ID=calvilio;Password=calvilio";
        /// <summary>
        /// A new name per test instance, so each test gets a database of its own.
        /// </summary>
        private readonly string DBName = "datamaintenance_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        /// <summary>
        /// The job reads and writes the process-wide console, so the original streams are kept here
        /// and restored in Dispose.
        /// </summary>
        private readonly TextReader stdin = Console.In;
        private readonly TextWriter stdout = Console.Out;

        public MaintenanceJobTests()
        {
            Execute(Server + ";Initial Catalog=master", "create database [" + DBName + "]");
            Execute(Server + ";Initial Catalog=" + DBName, "create table Item (Id int not null primary key, Name nvarchar(50) null)");
            Execute(Server + ";Initial Catalog=" + DBName, "create index IX_Item_Name on Item (Name)");
            XNamespace nh = "urn:nhibernate-configuration-2.2";
            // Overwrites the default configuration file, so the job opens this test's database.
            new XDocument(new XElement(nh + "hibernate-configuration", new XElement(nh + "session-factory",
                Property(nh, "connection.provider", "NHibernate.Connection.DriverConnectionProvider"),
                Property(nh, "dialect", "NHibernate.Dialect.PostgreSQL83Dialect"),
                Property(nh, "connection.driver_class", "Microsoft.Data.SqlClient.SqlClientPostgreSqlDriver, Microsoft.Data.SqlClient"),
                Property(nh, "connection.connection_string", Server + ";Initial Catalog=" + DBName))))
                .Save(HibernateSettingsStore.DefaultNHibernateConfigurationFile);
        }

        public void Dispose()
        {
            Console.SetIn(stdin);
            Console.SetOut(stdout);
            // Pooled connections would keep the database in use and make the drop fail.
            SqlConnection.ClearAllPools();
            Execute(Server + ";Initial Catalog=master", "drop database [" + DBName + "]");
        }

        [Fact]
        public void A_dry_run_prints_the_plan_for_every_index_without_asking()
        {
            var output = Run("", dryRun: true);

            Assert.DoesNotContain("(s/N)", output);
            Assert.Contains("DBCC CHECKDB WITH NO_INFOMSGS\r\nGO", output);
            // PostgreSQL folds unquoted names to lower case and names the primary key's index
            // item_pkey, which is why the plan lists ix_item_name and item_pkey.
            Assert.Contains("ALTER INDEX [ix_item_name] ON [item] REORGANIZE", output);
            Assert.Contains("ALTER INDEX [item_pkey] ON [item] REBUILD", output);
            Assert.Contains("UPDATE STATISTICS [item] WITH FULLSCAN", output);
            Assert.Contains("DBCC SHRINKDATABASE(N'" + DBName + "', 10, TRUNCATEONLY)", output);
        }

        [Fact]
        public void The_plan_runs_on_the_database_only_after_the_user_confirms()
        {
            // Answering n cancels. The index files are read only after that, so the comparison
            // below covers just the confirmed run.
            Assert.Contains("Operación cancelada", Run("n\n", dryRun: false));
            var files = IndexFiles();

            var output = Run("s\n", dryRun: false);

            Assert.Contains("Plan finalizado con éxito", output);
            Assert.DoesNotContain("No se pudo ejecutar", output);
            // each index of the plan (one statement a line) is rebuilt: PostgreSQL writes it to a new file
            Assert.Equal(2, files.Length);
            // Each index has a new file, so none of the name and file pairs read before the run is
            // still present.
            Assert.Empty(IndexFiles().Intersect(files));
        }

        private string[] IndexFiles()
        {
            using (var conn = new SqlConnection(Server + ";Initial Catalog=" + DBName))
            using (var cmd = new SqlCommand("select relname || ' ' || relfilenode from pg_class where relname in ('ix_item_name', 'item_pkey')", conn))
            {
                conn.Open();
                var files = new List<string>();
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                        files.Add(reader.GetString(0));
                return files.ToArray();
            }
        }

        private static string Run(string input, bool dryRun)
        {
            var output = new StringWriter();
            // The input holds the answer to the confirmation prompt; the dry run passes an empty
            // string because it never asks.
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            new MaintenanceJob(LogManager.GetLogger(typeof(MaintenanceJobTests)), dryRun).Execute();
            return output.ToString();
        }

        private static XElement Property(XNamespace nh, string name, string value)
        {
            // Builds one property element in the NHibernate configuration namespace, with the
            // value as its text.
            return new XElement(nh + "property", new XAttribute("name", name), value);
        }

        private static void Execute(string connectionString, string sql)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand(sql, conn))
                    cmd.ExecuteNonQuery();
            }
        }
    }
}

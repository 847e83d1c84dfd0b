/*
 * Runs the data reset program as a separate process against a fresh database made for each test,
 * then checks its console output and the rows it leaves. The constructor creates the database,
 * builds the tables the reset touches from the program's own table list plus a fixed set, seeds
 * rows and writes the NHibernate configuration the program reads. Dispose removes the settings
 * file and drops the database. Each test answers the program's confirmation prompt through
 * standard input, and the helpers open a new connection for each statement so that nothing stays
 * open between steps.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.DB.Impl;
using Microsoft.Data.SqlClient;
using Xunit;

namespace DataReset.Tests
{
    /// <summary>
    /// Starts DataReset.exe as its users do (mono DataReset.exe, answering at its prompt) against
    /// the local PostgreSQL (bash .ci/postgres) behind the SQL Server stand-in. The program reads
    /// hibernate.cfg.xml and server.settings.xml beside itself.
    /// </summary>
    public class DataResetTests : IDisposable
    {
        private const string Server = "Data Source=127.0.0.1;User ID=calvilio;Password=calvilio";
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a database of its own; 12
        /// hex digits of a GUID keep names from colliding between runs.
        /// </summary>
        private readonly string DBName = "datareset_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        /// <summary>
        /// The base directory is where DataReset.exe is run from and where it looks for its
        /// configuration files, so every file the tests write goes here.
        /// </summary>
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        public DataResetTests()
        {
            // The database is created through master, because it doesn't exist yet to connect to.
            Execute("master", "create database [" + DBName + "]");
            // The tables that the reset empties, with an identity Id, and those it updates.
            var emptied = (string[])typeof(DBDataReset).GetField("TablesToDelete", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // The list comes from the reset itself by reflection, so every table it empties
            // exists; each gets an identity Id so the test can later see whether the reset
            // restarted the counter.
            foreach (var table in emptied)
                Execute(DBName, $"create table {table} (Id int identity(1,1) not null primary key, Name nvarchar(50) null)");
            // Splitting on newlines runs each statement on its own, and RemoveEmptyEntries drops
            // the empty piece before the first line of the verbatim string. The seed gives two
            // tickets, a series with a nonzero last number and a till with an open business day,
            // all of which the first test expects the reset to clear.
            foreach (var statement in @"
create table Workplace (Id int identity(1,1) not null primary key, SifSettingsId int null, EnableVerifactu bit not null, LastUploadedMessageId int not null, LastSystemCloseOutNumber int not null)
create table Serie (Id int identity(1,1) not null primary key, LastNumber int not null)
create table Pos (Id int identity(1,1) not null primary key, BusinessDay datetime null, OpenDate datetime null, LastPartialBalanceDate datetime null, CurrentAmount decimal(18,4) not null, InitialAmount decimal(18,4) not null, TipsPendingToExtract decimal(18,4) not null, OpenerUserId int null)
create table LastRegisteredAuditEvent (Id int not null)
create table LastDiscardTicketNotification (Id int not null)
create table HubClientComms (CheckDate datetime null, HubVersion nvarchar(50) null, DownloadStatus int null, DownloadErrorMessage nvarchar(max) null, DownloadConfirmationDate datetime null, UploadDate datetime null, UploadStatus int null, UploadErrorMessage nvarchar(max) null, XmlCachedData nvarchar(max) null)
create table HubComms (PendingDataId int null, PendingDataVersion nvarchar(50) null, PendingDataXmlContent nvarchar(max) null, UploadedDataId int null, UploadedDataVersion nvarchar(50) null, UploadedDataXmlContent nvarchar(max) null, CheckDate datetime null, CheckVersion nvarchar(50) null, PendingDataGenerationDate datetime null, DownloadStatus int null, DownloadConfirmationDate datetime null, DownloadErrorMessage nvarchar(max) null, UploadStatus nvarchar(50) null, UploadDate datetime null, UploadErrorMessage nvarchar(max) null)
insert into Ticket (Name) values ('T1')
insert into Ticket (Name) values ('T2')
insert into Serie (LastNumber) values (42)
insert into Pos (BusinessDay, CurrentAmount, InitialAmount, TipsPendingToExtract) values ('2024-05-01', 150, 100, 5)".Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                Execute(DBName, statement);
            XNamespace nh = "urn:nhibernate-configuration-2.2";
            // The configuration is written under the NHibernate configuration namespace as
            // hibernate.cfg.xml beside the program, with its connection string pointing at this
            // test's database, so the run touches no other database.
            new XDocument(new XElement(nh + "hibernate-configuration", new XElement(nh + "session-factory",
                Property(nh, "connection.provider", "NHibernate.Connection.DriverConnectionProvider"),
                Property(nh, "dialect", "NHibernate.Dialect.PostgreSQL83Dialect"),
                Property(nh, "connection.driver_class", "Microsoft.Data.SqlClient.SqlClientPostgreSqlDriver, Microsoft.Data.SqlClient"),
                Property(nh, "connection.connection_string", Server + ";Initial Catalog=" + DBName))))
                .Save(Path.Combine(Folder, "hibernate.cfg.xml"));
        }

        public void Dispose()
        {
            // Only the second test writes this file; File.Delete doesn't throw when it is absent,
            // so every test can run the same cleanup.
            File.Delete(Path.Combine(Folder, "server.settings.xml"));
            // Pooled connections from the helpers would keep the database in use and make the drop
            // fail, so the pools are cleared first.
            SqlConnection.ClearAllPools();
            Execute("master", "drop database [" + DBName + "]");
        }

        [Fact]
        public void Confirming_empties_the_documents_restarts_their_ids_and_closes_the_tills()
        {
            // Answering "n" must cancel and leave both seeded tickets, proving that nothing is
            // deleted before the confirmation.
            Assert.Contains("Operación cancelada", RunDataReset("n"));
            Assert.Equal(2, Count("Ticket"));

            var output = RunDataReset("s");

            Assert.Contains("Proceso finalizado con éxito", output);
            Assert.DoesNotContain("No se pudo resetear", output);
            // After "s" the tickets are gone, the series number is back to 0 and the till's
            // business day is null.
            Assert.Equal(0, Count("Ticket"));
            Assert.Equal(0, Convert.ToInt32(Scalar("select LastNumber from Serie")));
            Assert.Equal(DBNull.Value, Scalar("select BusinessDay from Pos"));
            // With the identity restarted, the first new ticket gets Id 1 rather than the 3 that
            // would follow the two seeded rows.
            Execute(DBName, "insert into Ticket (Name) values ('new')");
            Assert.Equal(1, Convert.ToInt32(Scalar("select Id from Ticket")));
        }

        [Fact]
        public void A_client_of_a_central_installation_is_refused_before_any_question()
        {
            // Marking the installation as a hub client must stop the program before its "(s/N)"
            // prompt, so the output lacks the prompt and both tickets remain.
            new ServerSettingsStore(Path.Combine(Folder, "server.settings.xml")).Save(new ServerSettings { InstallationType = InstallationType.HubClient });

            var output = RunDataReset("s");

            Assert.Contains("No se puede ejecutar esta herramienta en un cliente de central", output);
            Assert.DoesNotContain("(s/N)", output);
            Assert.Equal(2, Count("Ticket"));
        }

        private static string RunDataReset(string answer)
        {
            // The executable's path is quoted so that a folder with spaces still reaches mono as
            // one argument.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, "DataReset.exe") + "\"")
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                // The answer is written and standard input is closed at once, so the program reads
                // the answer whenever it reaches the prompt and meets end of input if it asks for
                // more.
                process.StandardInput.WriteLine(answer);
                process.StandardInput.Close();
                // Output is read to the end before waiting, because waiting first could block once
                // the output pipe fills; ReadToEnd returns when the program closes its output.
                var output = process.StandardOutput.ReadToEnd();
                // 120000 ms is two minutes; a program stuck at a prompt fails the test instead of
                // hanging it.
                Assert.True(process.WaitForExit(120000), "DataReset did not end");
                return output;
            }
        }

        private int Count(string table)
        {
            // Count goes through Scalar, so it reads the test database; ExecuteScalar returns the
            // first column of the first row.
            return Convert.ToInt32(Scalar("select count(*) from " + table));
        }

        private object Scalar(string sql)
        {
            using (var conn = new SqlConnection(Server + ";Initial Catalog=" + DBName))
            {
                conn.Open();
                using (var cmd = new SqlCommand(sql, conn))
                    return cmd.ExecuteScalar();
            }
        }

        private static XElement Property(XNamespace nh, string name, string value)
        {
            // Builds one NHibernate property element in the given namespace, with the name as an
            // attribute and the value as text.
            return new XElement(nh + "property", new XAttribute("name", name), value);
        }

        private void Execute(string db, string sql)
        {
            // The database is chosen on each call, so the same helper creates and drops the test
            // database through master and fills it in its own catalog.
            using (var conn = new SqlConnection(Server + ";Initial Catalog=" + db))
            {
                conn.Open();
                using (var cmd = new SqlCommand(sql, conn))
                    cmd.ExecuteNonQuery();
            }
        }
    }
}

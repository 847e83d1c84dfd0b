/*
 * Runs the configuration program end to end against two real SQL Server databases, each with its
 * own config file copied from the default NHibernate configuration. The source is filled by
 * "--empty" and its workplace exported to XML, which is then passed inline to the target run. Rows
 * are compared with plain SQL, and both databases are dropped in finally even when an assertion
 * fails.
 */
using System;
using System.IO;
using System.Linq;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.DB.Hub.Impl;
using CALVILIO.POS.ServerCfgApplication;
using CALVILIO.POS.ServerCfgApplication.Commands;
using CALVILIO.POS.ServerCfgApplication.DataLoaders;
using CALVILIO.POS.ServerCfgApplication.IoC;
using CALVILIO.Stack.Persistence;
using Microsoft.Data.SqlClient;
using Xunit;

namespace ServerCfg.Tests
{
    /// <summary>
    /// Exports the workplace of a database made by "--empty" with the hub's DBExporter and imports
    /// that data set into a database of its own with "--workplace --xml", as the program does.
    /// </summary>
    [Collection("Database")]
    public class WorkplaceCommandTests
    {
        [Fact]
        public void WorkplaceImportsTheExportedWorkplaceAndItsTaxes()
        {
            var source = NewSettings();
            var target = NewSettings();
            try
            {
                Run(source, "--empty");
                string xml;
                // The export runs inside the source's loader environment, a started unit of work
                // and an open transaction, opened in that order and closed in reverse.
                using (new DataLoaderEnvironment(source.Settings))
                using (UnitOfWork.Start())
                using (UnitOfWork.Current.BeginTransaction())
                    xml = new DBExporterFactory(new ServerSettingsStore(), null).Create(1, "").ExportToXml();

                Run(target, "--workplace", "--xml", xml);

                Assert.Equal(Scalar(source.Settings, "select Name from Workplace"), Scalar(target.Settings, "select Name from Workplace"));
                Assert.Equal(Scalar(source.Settings, "select count(*) from Vat"), Scalar(target.Settings, "select count(*) from Vat"));
                // The target must hold exactly one HubComms row after the import.
                Assert.Equal(1, Convert.ToInt32(Scalar(target.Settings, "select count(*) from HubComms")));
            }
            finally
            {
                Drop(source);
                Drop(target);
            }
        }

        private static (HibernateSettings Settings, string File) NewSettings()
        {
            var settings = new HibernateSettingsStore().Load();
            // Format "N" gives 32 hex digits without hyphens; the first 12 yield names such as
            // servercfg_3f2a9c0b1d4e, so parallel databases never collide.
            settings.DBName = "servercfg_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings.DBName + ".cfg.xml");
            File.Copy(HibernateSettingsStore.DefaultNHibernateConfigurationFile, file);
            new HibernateSettingsStore(file).Save(settings);
            return (settings, file);
        }

        private static void Run((HibernateSettings Settings, string File) db, params string[] command)
        {
            // The per-database config file is put before the command so the run uses that database
            // instead of the default configuration.
            var args = new CommandLineArgs(new[] { "--hibernate-file", db.File }.Concat(command).ToArray());
            // The container is rebuilt for every run, so each command resolves against that run's
            // arguments.
            new ContainerConfigurator().ConfigureContainer(args);
            CALVILIO.Stack.Castle.IoC.Resolve<ICommandFactory>().Create(args.CommandName).Execute(args);
        }

        private static object Scalar(HibernateSettings settings, string sql)
        {
            using (var connection = new SqlConnection(settings.ConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        private static void Drop((HibernateSettings Settings, string File) db)
        {
            File.Delete(db.File);
            // Pooled connections keep the database in use, which would make the drop fail.
            SqlConnection.ClearAllPools();
            // Drop goes through master because a database cannot be dropped while connected to it.
            using (var connection = new SqlConnection(db.Settings.GetMasterDBConnectionString()))
            using (var drop = new SqlCommand("drop database [" + db.Settings.DBName + "]", connection))
            {
                connection.Open();
                drop.ExecuteNonQuery();
            }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using Castle.Windsor;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Server;
using CALVILIO.POS.Server.Services.Impl;
using log4net;
using log4net.Appender;
using log4net.Config;
using Microsoft.Data.SqlClient;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The server's start as Program.Main hands it to the hosted service: ApplicationController
    /// over the real EnvironmentChecker, with the files given as the command line gives them, on a
    /// database of its own on the local PostgreSQL (bash .ci/postgres) created by DBCreator.
    /// </summary>
    public class StartTests : IDisposable
    {
        private readonly HibernateSettings settings;
        private readonly string hibernateFile;
        private readonly MemoryAppender log = new MemoryAppender();

        public StartTests()
        {
            settings = new HibernateSettingsStore().Load();
            settings.DBName = "servertests_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            new DBCreator(LogManager.GetLogger(typeof(StartTests))).CreateFrom(settings);

            hibernateFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings.DBName + ".cfg.xml");
            File.Copy(HibernateSettingsStore.DefaultNHibernateConfigurationFile, hibernateFile);
            new HibernateSettingsStore(hibernateFile).Save(settings);

            BasicConfigurator.Configure(log);
            // As the hosted service does before it starts the controller.
            CALVILIO.POS.Licensing.Impl.MachineIdGenerator.BeginBackgroundGeneration();
        }

        public void Dispose()
        {
            log.Close();
            LogManager.ResetConfiguration();
            File.Delete(hibernateFile);
            SqlConnection.ClearAllPools();
            using (var conn = new SqlConnection(settings.GetMasterDBConnectionString()))
            {
                conn.Open();
                using (var cmd = new SqlCommand("drop database [" + settings.DBName + "]", conn))
                    cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void Start_checks_backup_folder_then_database_available_and_updated_then_builds_the_container_the_bus_answers_and_the_background_services_start()
        {
            var args = new CommandLineArgs(new[] { CommandLineArgs.HIBERNATE_FILE, hibernateFile, CommandLineArgs.DEBUG });

            var controller = new ApplicationController(new EnvironmentChecker(args, new WindsorContainer()));
            controller.Start();
            controller.Stop("Servidor detenido");

            var messages = log.GetEvents()
                .Where(e => e.LoggerName == typeof(EnvironmentChecker).FullName)
                .Select(e => e.RenderedMessage)
                .ToList();
            int IndexOf(string start) => messages.FindIndex(m => m.StartsWith(start));

            var backup = IndexOf("Comprobando carpeta de copias de seguridad");
            var available = IndexOf("Comprobando disponibilidad de base de datos");
            var updated = IndexOf("Comprobando versión de base de datos");
            var postRestore = IndexOf("Aplicando cambios si es necesario tras restuarar un backup");
            var container = IndexOf("Inicializando contenedor");
            // CheckBusConnectivity: a GetServerStateRequest posted to the admin host's /bus/ was
            // answered by its handler.
            var busAnswered = IndexOf("Servidor inicializado correctamente");

            Assert.True(0 <= backup && backup < available && available < updated && updated < postRestore && postRestore < container && container < busAnswered,
                string.Join(Environment.NewLine, log.GetEvents().Select(e => e.RenderedMessage + " " + e.ExceptionObject?.Message)));
            // The database of this test was there and up to date: neither check failed.
            Assert.DoesNotContain(messages, m => m.StartsWith("El servidor no se puede conectar") || m.StartsWith("El servidor no se iniciará porque no es posible actualizar"));

            // Then the background services (backups, day close, mailing, hub sync, Verifactu, …) started
            // and the controller reported the server as working, with no error on the way.
            var reported = log.GetEvents().Where(e => e.LoggerName == typeof(ApplicationController).FullName).Select(e => e.RenderedMessage).ToList();
            Assert.True(reported.Contains("El servidor funciona correctamente"),
                string.Join(Environment.NewLine, log.GetEvents().Select(e => e.RenderedMessage + " " + e.ExceptionObject?.Message)));
            Assert.DoesNotContain(reported, m => m.StartsWith("Error en el servidor"));
        }

        [Fact]
        public void Start_after_a_restore_from_another_installation_resets_the_database_of_the_hibernate_file_given()
        {
            // As PostBackupProcessor.MarkAsRestored leaves a database restored from another installation.
            Execute("create table Reset_Database(Flag int)");
            // A sync pointer of the other installation, which the reset puts back to zero.
            Execute("update LastDiscardTicketNotification set Id = 7");
            var args = new CommandLineArgs(new[] { CommandLineArgs.HIBERNATE_FILE, hibernateFile, CommandLineArgs.DEBUG });

            var controller = new ApplicationController(new EnvironmentChecker(args, new WindsorContainer()));
            controller.Start();
            controller.Stop("Servidor detenido");

            Assert.True("0" == Execute("select Id from LastDiscardTicketNotification"),
                string.Join(Environment.NewLine, log.GetEvents().Select(e => e.RenderedMessage + " " + e.ExceptionObject?.Message)));
        }

        private string Execute(string sql)
        {
            using (var conn = new SqlConnection(settings.ConnectionString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }
    }
}

using System;
using Microsoft.Data.SqlClient;
using System.IO;
using System.Threading;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.Common.System.Impl;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.Extensions;
using Castle.Windsor;
using log4net;
using System.Reflection;
using static CALVILIO.POS.Common.Localization.Res;
using System.Windows.Forms;
using System.Net.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Impl;

namespace CALVILIO.POS.Server.Services.Impl
{
	/// <remarks>
	/// Implementación de interface de comprobación de estado del entorno de servidor, basado en procesos atómicos.
	/// </remarks>
	public class EnvironmentChecker : IEnvironmentChecker
	{
		#region Constants and Fields

		private static readonly ILog log = LogManager.GetLogger(typeof(EnvironmentChecker));
		private readonly CommandLineArgs args;
		private readonly IWindsorContainer container;
		public const int MAX_RETRIES_ON_CHECK_CONNECTIVITY_ERROR = 20;

		#endregion //Constants and Fields

		#region Constructors and Destructors

		/// <summary>
		/// Constructor básico.
		/// </summary>
		public EnvironmentChecker(CommandLineArgs args, IWindsorContainer container)
		{
			this.args = args;
			this.container = container;
		}
		#endregion //Constructors and Destructors

		#region IEnvironmentChecker Implementation

		/// <summary>
		/// Comprueba que todo esté configurado correctamente para el funcionamiento correcto.
		/// </summary>
        /// <param name="report"></param>
		/// <exception cref="Exception">Lanza una excepción por cada provisión del proceso que reciba una excepción.</exception>
		public void CheckInitialEnvironment(Action<string> report)
		{
            // Runs first and without a report message, so pool sizes apply before any other check
            // starts work.
            EnsureThreadPoolIsConfigured();
            EnsureBackupFolderIsAvailable(report);
			// Must precede the update and integrity checks, which open connections with the same
			// connection string.
			EnsureDBIsAvailable(report);
			EnsureDBIsUpdated(report);
			EnsureHubDatabaseIntegrity(report);
            ApplyPostRestoreBackupChanges(report); // la comprobación de integridad debe ser anterior a aplicar los backups, porque estos pueden dejar los tickets cerrados
            EnsureIoCIsConfigured(report);
            EnsureSerializerIsReady(report);
		}

        /// <summary>
        /// Comprueba si la carpeta de backup está accesible.
        /// </summary>
        /// <param name="report"></param>
        private void EnsureBackupFolderIsAvailable(Action<string> report)
        {
            // Placeholder keeps the error message meaningful if loading the settings fails before
            // the path is read.
            String backupFolderPath = "<desconocido>";
            try
            {
                report.Invoke(Localize.Text(Msg.MGS_CHECKING_BACKUP_FOLDER));
                log.Info("Comprobando carpeta de copias de seguridad...");

                IFileSystem fileSystem = new FileSystem();
                ServerSettings settings = new ServerSettingsStore(args.SettingsFile).Load();
                backupFolderPath = settings.BackupFolder;
                fileSystem.EnsureFolderExists(backupFolderPath);
                log.InfoFormat("La carpeta {0} está disponible para realizar copias de seguridad", backupFolderPath);
            }
            catch (Exception ex)
            {
                log.Fatal(String.Format("La carpeta {0} no está disponible para realizar copias de seguridad", backupFolderPath), ex);
                throw new Exception(String.Format("No se pudo acceder a la carpeta para copias de seguridad: {0}", ex.Message), ex);
            }
        }

        /// <summary>
        /// Ensures the serializer is ready.
        /// </summary>
        /// <param name="report">The report.</param>
        private static void EnsureSerializerIsReady(Action<String> report)
        {
            log.InfoFormat("Configurando serializador...", new object[0]);
            report.Invoke(Localize.Text(Msg.MGS_PREPARING_SERIALIZER));
        }

        /// <summary>
        /// Comprueba si el canal de comunicación de bus entre consola de administración y servidor está disponible.
        /// </summary>
        public void CheckBusConnectivity()
        {
            log.Info("Enviando mensaje de autocomprobación...");
            
            log.Info("Canal de conexión creado");
            
            Assembly assembly = Assembly.GetEntryAssembly();
			// Entry assembly can be null when hosted by unmanaged code, so the name falls back to
			// empty.
			string appName = assembly == null ? "" : assembly.GetName().Name;
            GetServerStateRequest getServerState = new GetServerStateRequest();
			getServerState.Sender = new CALVILIO.POS.Bus.Common.DTOs.SenderDTO {
				MachineType = CALVILIO.POS.Bus.Common.DTOs.MachineType.Server,
				ApplicationName = appName,
				ApplicationVersion = Application.ProductVersion
			};

			// Up to 20 attempts, 10 second timeout each plus 200 ms between them; the last failure
			// throws.
			using (HttpClient client = HttpClientFactory.Create(x => x.Timeout = TimeSpan.FromSeconds(10)))
			{
				for (int i = 1; i <= MAX_RETRIES_ON_CHECK_CONNECTIVITY_ERROR; ++i)
				{
					try
					{
                        // Settings are reloaded each attempt, so a corrected bus URL is picked up
                        // during the retries.
                        string localBusUrl = new ServerSettingsStore(args.SettingsFile).Load().LocalAdminBusUrl;
                        getServerState.Post(client, localBusUrl);
						break;
					}
					catch (Exception ex)
					{
						log.Warn("No ha sido posible comprobar la conexión con el servidor. Reintentos {0}/{1}".FormatWith(i, MAX_RETRIES_ON_CHECK_CONNECTIVITY_ERROR), ex);

						if (i == MAX_RETRIES_ON_CHECK_CONNECTIVITY_ERROR)
						{
							log.Fatal("No ha sido posible comprobar la conexión con el servidor. El servidor se detendrá.", ex);
							throw new Exception(
								Localize.Text(
									Msg.MSG_TEST_CONNECTION_ERROR, ex.Message),
								ex);
						}

						Thread.Sleep(200);
					}
				}

				log.Info("Servidor inicializado correctamente!!");
			}
        }
        
        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <returns>the connection string.</returns>
        private string GetConnectionString()
        {
            // Reads the connection string from the hibernate file on every call rather than
            // caching it.
            HibernateSettings settings = new HibernateSettingsStore(args.HibernateFile).Load();
            return settings.OriginalConnectionString;
        }

        /// <summary>
        /// Ensures the DB is available.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <exception cref="System.Exception">No se puede conectar a la base de datos.</exception>
        private void EnsureDBIsAvailable(Action<string> report)
        {
            string connectionString = GetConnectionString();

            int tries = 0;
            // Retries every 10 seconds; the twelfth consecutive failure throws, about 2 minutes
            // plus connection timeouts.
            while (true)
            {
                try
                {
                    log.Info("Comprobando disponibilidad de base de datos...");
                    report.Invoke(Localize.Text(Msg.MGS_CHECKING_CONNECTION_DB));
                    using (SqlConnection connection = new SqlConnection(connectionString))
                    {
                        connection.Open();
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // Logged as fatal on every failed attempt, not only the last one.
                    log.Fatal("El servidor no se puede conectar a la base de datos.", ex);
                    Thread.Sleep(TimeSpan.FromSeconds(10));
                    ++tries;

                    if (tries == 12) // ~ 2 minutos de fallos seguidos de conexión
                    {
                        throw new Exception(
                            Localize.Text(Msg.MSG_DATABASE_CONNECTION_FAILURE,
                                ex.Message),
                            ex);
                    }
                }
            }
        }

        /// <summary>
        /// Ensures the DB is updated.
        /// </summary>
        /// <param name="report">The report.</param>
        private void EnsureDBIsUpdated(Action<string> report)
        {
            try
            {
                log.Info("Comprobando versión de base de datos...");
                // estos campos no se inician hasta EnsureDBIsAvailable
                var updater = new DBUpdater(new StandardDBGateway(GetConnectionString()), report);
                updater.Update();
            }
            catch (Exception ex)
            {
                // The updater's inner exception is reported when present, as it holds the
                // underlying cause.
                var recuperedEx = ex.InnerException ?? ex;
                log.Fatal("El servidor no se iniciará porque no es posible actualizar la base de datos.", recuperedEx);
                throw new Exception(Localize.Text(Msg.MSG_DATABASE_UPDATE_ERROR, recuperedEx.Message),
                    recuperedEx);
            }
        }

        /// <summary>
        /// Comprueba que no haya tickets abiertos.
        /// </summary>
        /// <param name="report">Mensaje de reporte.</param>
        /// <exception cref="System.Exception">No se puede arrancar el servidor de ACMS con tickets abiertos en la base de datos.</exception>
        private void EnsureHubDatabaseIntegrity(Action<String> report)
        {
            var settings = new ServerSettingsStore(args.SettingsFile).Load();
            // Only Hub installations are checked; others return with no query and no report.
            if (settings.InstallationType != InstallationType.Hub) return;

            log.Info("Comprobando integridad de datos en Hub...");
            report.Invoke(Localize.Text(Msg.MGS_CHECKING_HUB_INTEGRITY));

            // el connectionstring lo cogemos de hibernate.cfg.xml, ya que teóricamente a esas alturas ha debido ser actualizado con los del server.settings.json
            var connectionString = GetConnectionString();
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand("select count(*) from Ticket where FrozenDate is null", conn))
                {
                    // Any ticket with no FrozenDate counts as open; one open ticket is enough to
                    // stop the start.
                    var count = (int) cmd.ExecuteScalar();
                    if (count <= 0) return; // todo ok, no hay tickets abiertos

                    log.Fatal("El servidor no se iniciará porque se han encontrado tickets abiertos en la base de datos. No se puede arrancar el servidor de ACMS con tickets abiertos en la base de datos.");
                    throw new Exception(Localize.Text(Msg.MGS_HUB_TICKETS_NOT_FROZEN, count));
                }
            }
        }

        /// <summary>
        /// Aplica las modificaciones que se hayan definido por sustitución de bases de datos.
        /// </summary>
        /// <param name="report">Mensaje de reporte.</param>
        private void ApplyPostRestoreBackupChanges(Action<String> report)
        {
            try
            {
                log.Info("Aplicando cambios si es necesario tras restuarar un backup...");

				var settingsStore = new ServerSettingsStore(args.SettingsFile);
				var hibernateStore = new HibernateSettingsStore(args.HibernateFile);
				// Uses args.HibernateFile, like the hibernate store on the previous line.
				var dataReset = new DBDataReset(new FileSystem(), args.HibernateFile);
                new PostBackupProcessor(settingsStore, hibernateStore, dataReset).ApplyChanges(report);
            }
            catch (Exception ex)
            {
                log.Fatal("El servidor no se iniciará porque no es posible aplicar los cambios tras restaurar el backup.", ex);
                throw new Exception(Localize.Text(Msg.MSG_SERVER_SETTINGS_UPDATE_ERROR, ex.Message), ex);
            }
        }

        /// <summary>
        /// Configura los threadpool para el servidor
        /// </summary>
        private void EnsureThreadPoolIsConfigured()
        {
            var settings = new ServerSettingsStore(args.SettingsFile).Load();
            int workerThreads, completionThreads;
            ThreadPool.GetMinThreads(out workerThreads, out completionThreads);

            // A missing setting keeps the current minimum, so setting only one value leaves the
            // other unchanged.
            workerThreads = settings.ThreadPoolMinWorkerThreads ?? workerThreads;
            completionThreads = settings.ThreadPoolMinCompletionThreads ?? completionThreads;

            // Nothing is changed or logged when neither value is configured.
            if (settings.ThreadPoolMinCompletionThreads == null && settings.ThreadPoolMinWorkerThreads == null) return;
            // SetMinThreads returns false for out-of-range values; that only logs an error and
            // startup continues.
            if (ThreadPool.SetMinThreads(workerThreads, completionThreads))
                log.InfoFormat("Estableciendo configuración personalizada de ThreadPool. WorkerThreads {0}, CompletionThreads {1}", workerThreads, completionThreads);
            else
                log.ErrorFormat("No ha sido posible establecer la configuración personalizada de ThreadPool. WorkerThreads {0}, CompletionThreads {1}", workerThreads, completionThreads);
        }

        /// <summary>
        /// Ensures the I oc is configured.
        /// </summary>
        /// <param name="report">The report.</param>
        private void EnsureIoCIsConfigured(Action<string> report)
        {
            try
            {
                report.Invoke(Localize.Text(Msg.MGS_PREPARING_COMPONENTS));
                log.Info("Inicializando contenedor...");

                IoC.Initialize(args, container);
            }
            catch (Exception ex)
            {
                log.Fatal("El servidor no se iniciará porque no es posible configurar sus componentes.", ex);

                // Container is disposed so a partly configured one is not left behind before the
                // error is rethrown.
                IoC.Dispose();
                throw new Exception(Localize.Text(Msg.MSG_COMPONENT_REGISTRATION_ERROR,
                    ex.Message), ex);
            }
        }
        #endregion
    }
}

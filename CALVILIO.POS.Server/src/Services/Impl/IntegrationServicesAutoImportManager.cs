/*
 * Imports XML files dropped into a configured folder through the XML integration service. Two
 * triggers call AutoImport: a 30-second timer when the feature is enabled, and a FileSystemWatcher
 * for new or renamed *.xml files, which is switched on only for a fixed local drive. AutoImport
 * lists the folder's XML files and ImportFile processes each one. It renames the file to .tmp and
 * imports it in a transaction, then renames it to .ok, or to .error with a details file. Settings
 * are read once in the constructor, so later changes need a new instance.
 */
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using log4net;
using System;
using System.IO;
using System.Threading;
using CALVILIO.POS.Server.IntegrationServices;
using System.Text;
using CALVILIO.POS.Common;
using CALVILIO.Common.System;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class IntegrationServicesAutoImportManager : IIntegrationServicesAutoImportManager
    {
        private readonly Timer timer;
        private readonly bool enabled;
        private readonly string path;
        private readonly IFileSystem fileSystem;
        private readonly ILog log;
        private readonly IXmlIntegrationService integrationService;
        private readonly FileSystemWatcher watcher;

        public IntegrationServicesAutoImportManager(IObjectPersister<ServerSettings> settingsStore, ILog log, IFileSystem fileSystem, IXmlIntegrationService integrationService)
        {
            this.log = log;
            this.fileSystem = fileSystem;
            this.integrationService = integrationService;

            var settings = settingsStore.Load();
            enabled = settings.EnableIntegrationServicesAutoImport;
            path = settings.IntegrationServicesAutoImportFolder;
            // Created with no due time, so it does not fire until Start calls Change. The same
            // object also serves as the import lock in ImportFile.
            timer = new Timer(AutoImport);

            // The constructor throws if path is not an existing directory, which makes
            // construction of this manager fail.
            watcher = new FileSystemWatcher(path, "*.xml");
            // Events stay off until Start decides whether the drive qualifies.
            watcher.EnableRaisingEvents = false;
            watcher.Created += (x, y) => OnChangeDetected();
            watcher.Renamed += (x, y) => OnChangeDetected();
        }

        public void Start()
        {
            if (enabled)
            {
                // The first import runs immediately, then every 30 seconds.
                timer.Change(TimeSpan.Zero, TimeSpan.FromSeconds(30));
            }
            else
            {
                log.Debug("No se iniciará la importación automática a través de servicios de integración porque no está activada");
            }
            EnableWatcherOnlyIfIsLocalPath();
        }

        private void EnableWatcherOnlyIfIsLocalPath()
        {
            try
            {
                // A relative or empty path gives an empty root, which makes DriveInfo throw. The
                // empty catch then leaves the watcher off, and the timer, if enabled, still polls.
                DriveInfo drive = new DriveInfo(Path.GetPathRoot(path) ?? "");
                // On network or removable drives only the timer triggers imports. With the feature
                // disabled the watcher stays off as well.
                watcher.EnableRaisingEvents = enabled && drive.DriveType == DriveType.Fixed;
            }
            catch
            {
            }
        }

        public void Stop()
        {
            // -1 (Timeout.Infinite) for both due time and period stops further timer callbacks;
            // one already running still finishes.
            timer.Change(-1, -1);
            watcher.EnableRaisingEvents = false;
        }

        private void OnChangeDetected()
        {
            // Introducimos una espera mínima de 500ms. Esto es necesario porque el evento saltará en cuanto se
            // detecte un fichero nuevo, pero el otro programa que lo ha generado puede tardar un tiempo en generarlo
            // y ese tiempo en general es mayor de 0ms.
            Thread.Sleep(TimeSpan.FromMilliseconds(500));
            // The state argument is unused by AutoImport.
            AutoImport(null!);
        }

        private void AutoImport(object? state)
        {
            try
            {
                // Matches only *.xml, so files already renamed to .tmp, .ok or .error are not
                // picked up again.
                var files = Directory.GetFiles(path, "*.xml");
                foreach (string file in files)
                {
                    // An exception from one file ends this pass over the remaining files; they are
                    // retried on the next trigger.
                    ImportFile(file);
                }
            }
            catch (Exception ex)
            {
                log.Error("No ha sido posible importar datos", ex);
            }
        }

        private void ImportFile(string file)
        {
            // Locks per file on the timer object. A file that finds the lock taken by the other
            // trigger is skipped this pass and picked up by a later tick or event.
            if (!Monitor.TryEnter(timer))
            {
                return;
            }

            try
            {
                log.DebugFormat("Importando datos del fichero {0}", file);

                // movemos al fichero de trabajo primero
                string working = Path.ChangeExtension(file, ".tmp");
                // Renamed before reading, e.g. a.xml becomes a.tmp, so a concurrent scan no longer
                // lists it.
                fileSystem.MoveFile(file, working, overwrite: true);

                string xml = fileSystem.ReadAllText(working);
                using var uow = UnitOfWork.Start();
                using var tx = UnitOfWork.Current.BeginTransaction();

                var result = integrationService.Import(xml);
                if (result.Success)
                {
                    // Commits only on success; on failure the transaction is disposed uncommitted
                    // and nothing from the import is saved.
                    tx.Commit();
                    fileSystem.MoveFile(working, Path.ChangeExtension(file, ".ok"), overwrite: true);
                }
                else
                {
                    log.WarnFormat("Error al procesar fichero {0}: {1}", file, result.FailureMessage);
                    fileSystem.MoveFile(working, Path.ChangeExtension(file, ".error"), overwrite: true);
                    // For a.xml this leaves a.error with the original content and a.error-details
                    // with the failure text.
                    fileSystem.WriteAllText(Path.ChangeExtension(file, ".error-details"), BuildErrorDetails(file, result));
                }
            }
            finally
            {
                log.DebugFormat("Finalizada importación del fichero {0}", file);
                // Runs even when the import throws, so the lock is always released; the exception
                // then reaches AutoImport, which logs it.
                Monitor.Exit(timer);
            }
        }

        private string BuildErrorDetails(string file, ImportResult result)
        {
            var builder = new StringBuilder();
            builder.AppendFormat("Error al procesar fichero: {0}", file).AppendLine();
            builder.AppendFormat("Mensaje de error: {0}", result.FailureMessage).AppendLine().AppendLine();

            builder.AppendFormat("Detalles:").AppendLine();
            // When the result carries no exception, a placeholder line is written; otherwise the
            // exception's full ToString, including the stack trace, is written.
            result.Exception.Match(() =>
            {
                builder.AppendFormat("<No hay detalles disponibles>");
            }, ex =>
            {
                builder.Append(ex.ToString());
            });
            builder.AppendLine();
            return builder.ToString();
        }
    }
}

/*
 * Imports scale ticket files from the configured working folder and runs periodic maintenance
 * there. Two timers are built disabled and are started only by Start: one polls for ticket files
 * every five seconds, and the other deletes aged maintenance files and re-exports barcodes every
 * three hours. On fixed drives a file watcher also triggers an import when a ticket file appears.
 * Both import paths go through ReadTickets, and a monitor on the read timer stops it from running
 * twice at once.
 */
using System;
using System.Linq;
using System.IO;
using System.Threading;
using CALVILIO.POS.Domain.ScaleSystem;
using log4net;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using Res = CALVILIO.POS.Common.Localization.Res;
using Localize = CALVILIO.POS.Common.Localization.Localize;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Server.ScaleSystem.Impl
{
	public class ScaleSystemManager : IScaleSystemManager
	{
	    private readonly IScaleSystemServiceController controller;
	    private readonly IScaleSaleItemRepository itemsRepository;
	    private readonly IScaleSaleItemParser scaleSaleItemParser;
	    private readonly IScaleFileMatcher fileMatcher;
	    private readonly Timer maintenanceTimer;
	    private readonly Timer readTicketsTimer;
	    private readonly ILog log;
	    private readonly string workingFolder;
        private readonly IObjectPersister<ServerSettings> store;
	    /// <summary>
	    /// Built on the first access to Value, from EnableWatcherOnlyIfIsLocalPath. The folder is
	    /// read once in the constructor, so later settings changes do not move the watcher.
	    /// </summary>
	    private readonly CALVILIO.POS.Common.Lazy<FileSystemWatcher> fileWatcher; 
	    
		public ScaleSystemManager(
            IScaleSystemServiceController controller, 
            ILog log, IObjectPersister<ServerSettings> settingsStore, 
		    IScaleSaleItemRepository itemsRepository, 
            IScaleSaleItemParser scaleSaleItemParser, 
            IScaleFileMatcher fileMatcher,
            IObjectPersister<ServerSettings> store)
		{
		    this.controller = controller;
		    this.itemsRepository = itemsRepository;
		    this.scaleSaleItemParser = scaleSaleItemParser;
		    this.fileMatcher = fileMatcher;
            this.store = store;
		    this.log = log;
		    // A due time and period of -1 keep both timers idle until Start sets their schedules.
		    maintenanceTimer = new Timer(ExecuteMaintenance, null, -1, -1);
            readTicketsTimer = new Timer(ReadTickets, null, -1, -1);
		    workingFolder = settingsStore.Load().ScaleSystemWorkingFolder;
            fileWatcher = new CALVILIO.POS.Common.Lazy<FileSystemWatcher>(() =>
            {
                var watcher = new FileSystemWatcher(workingFolder, "*.*"){
                    EnableRaisingEvents = false,
	                NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess
	            };
                watcher.Created += OnNewFileCreated;
                return watcher;
            });

		}

        private void EnableWatcherOnlyIfIsLocalPath()
        {
            try
            {
                // If the root cannot become a drive or the folder cannot be watched, the exception
                // is logged as a warning and imports rely on timer polling alone. Non-fixed drives
                // also keep events off.
                var directoryInfo = new DriveInfo(Path.GetPathRoot(workingFolder) ?? "");
                fileWatcher.Value.EnableRaisingEvents = directoryInfo.DriveType == DriveType.Fixed;
            }
            catch (Exception e)
            {
                log.Warn("No se ha podido inicializar la escucha por eventos de ficheros de balanzas", e);
            }
        }
	    
        private void OnNewFileCreated(object source, FileSystemEventArgs e)
        {
            if (fileMatcher.IsTicketFile(e.Name))
            {
                // Waits for the writer to release the file, then imports every ticket file in the
                // folder, not only this one.
                WaitForOpenFile(e.FullPath);
	            ReadTickets(null);
            }
        }

        private void WaitForOpenFile(string fileFullPath)
        {
            // Makes at most 30 checks 100 ms apart, about three seconds. After that the import
            // proceeds even if the file is still locked, and ParseFile's catch handles a failed
            // read.
            for(int i = 0; !CanBeOpened(fileFullPath) && i < 30; i++)
            {
                Thread.Sleep(100);
            }
        }

        private bool CanBeOpened(string fileFullPath)
        {
            log.DebugFormat("Comprobando que el fichero {0} esta libre", fileFullPath);
            try
            {
                // Opening for read-write with FileShare.None succeeds only when no other handle
                // holds the file; the handle is closed again at once.
                using (File.Open(fileFullPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                log.DebugFormat("El fichero {0} no está libre", fileFullPath);
                return false;
            }
        }

        private void ReadTickets(object state)
	    {
            // Timer ticks and watcher events can arrive together. A caller that finds another
            // import running returns at once instead of waiting, and the lock is released in
            // finally.
            if (!Monitor.TryEnter(readTicketsTimer)) return;
            log.Debug("Importando tickets de balanzas...");
            try
            {
                var filesToImport = Directory.GetFiles(workingFolder, "*.*").Select(x => new FileInfo(x)).Where(x => fileMatcher.IsTicketFile(x.Name)).ToArray();
                // Files that appear during this pause are not in the list, so a later run picks
                // them up.
                Thread.Sleep(1000);
                foreach (var file in filesToImport)
                {
                    ParseFile(file.FullName);
                }
            }
            catch (Exception exception)
            {
                log.Error("No se han podido leer los tickets de balanza.", exception);
            }
            finally
            {
                log.Debug("Finalizada importación de tickets");
                Monitor.Exit(readTicketsTimer);
            }
	    }

        private void ParseFile(string fileFullName)
        {

            log.DebugFormat("Parseando el fichero de ticket de balanza {0}", fileFullName);
            using (UnitOfWork.Start())
            using (var transaction = UnitOfWork.CurrentSession.BeginTransaction())
            {
                try
                {
                    var items = File.ReadAllLines(fileFullName).Select(x => scaleSaleItemParser.Parse(x)).Where(x => x != null).ToArray();
                    itemsRepository.UpdateSale(items);
                    // The event is raised only when at least one line parsed; UpdateSale runs even
                    // for an empty list, and lines parsed to null are dropped.
                    if (items.Any()) DomainEvents.Raise(new ScaleSaleItemsUpdatedEvent(items));
                    transaction.Commit();
                    // The file is deleted only after commit. If anything earlier throws, the file
                    // stays in the folder and the next poll tries it again.
                    File.Delete(fileFullName);
                    log.Debug(string.Format("Importadas {0} líneas", items.Count()));
                }
                catch (Exception exception)
                {
                    log.Error("No se han podido importar los tickets de balanza.", exception);
                }
            }
        }

        private void ExecuteMaintenance(object state)
		{
			try
			{
				using (UnitOfWork.Start())
				using (var transaction = UnitOfWork.CurrentSession.BeginTransaction())
				{
					// Old files are deleted before the barcode export, so a failed export does not
					// undo their deletion. The error is logged, and the next attempt comes three
					// hours later.
					DeleteOldTickets(workingFolder);
					ExportBarcodes();
					transaction.Commit();
				}
			}
			catch (Exception exception)
			{
				log.Error("No se ha podido ejecutar el mantenimiento del sistema de balanzas.", exception);
			}
		}

	    private void ExportBarcodes()
	    {
	        log.Debug("Exportando códigos de barras al sistema de balanzas...");
            controller.ExportBarcodes();
			log.Debug("Exportados códigos de barras.");
	    }

	    private void DeleteOldTickets(string workingFolder)
		{
		    log.Debug("Borrando tickets de balanzas...");
			var now = SystemTime.Now();
            // A file qualifies once its last write is at least six hours old. For example, a file
            // written at 08:00 is kept at 13:59 and deleted from 14:00.
            var filesToDelete = Directory.GetFiles(workingFolder, "*.*").Select(x => new FileInfo(x)).Where(x => fileMatcher.IsMaintenanceFile(x.Name)).Where(x => now.Subtract(x.LastWriteTime).TotalHours >= 6).ToArray();
			filesToDelete.Each(x => x.Delete());
            log.Debug(string.Format("Borrados {0} tickets : {1}",filesToDelete.Length , string.Join(", ", filesToDelete.Select(x => x.Name).ToArray())));
		}

		public void Start()
		{
            // Winpos installations skip scale handling entirely, and Stop makes the same check.
            if (store.Load().InstallationType == InstallationType.Winpos) return;
            controller.Init();
            EnableWatcherOnlyIfIsLocalPath();
	        // The first maintenance runs after 180 seconds and then every 3 hours; the first poll
	        // runs after 15 seconds and then every 5 seconds.
	        maintenanceTimer.Change(TimeSpan.FromSeconds(180), TimeSpan.FromHours(3));
            readTicketsTimer.Change(TimeSpan.FromSeconds(15), TimeSpan.FromSeconds(5));
		}

		public void Stop()
		{
            if (store.Load().InstallationType == InstallationType.Winpos) return;
		    // The watcher is touched only if it was already created, so stopping never builds one.
		    if (fileWatcher.IsValueCreated) fileWatcher.Value.EnableRaisingEvents = false;
            maintenanceTimer.Change(-1, -1);
            readTicketsTimer.Change(-1, -1);
        }
	}
}

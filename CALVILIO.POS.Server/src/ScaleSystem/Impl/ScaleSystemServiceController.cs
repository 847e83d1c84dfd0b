/*
 * Drives the external scale exporter: it writes barcode or full data files into the working folder
 * through the exporter and starts the configured exporter program. LaunchExportProcess does
 * nothing when the scale module is disabled or when a process with the program's name is already
 * running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.ScaleSystem.Impl
{
    public class ScaleSystemServiceController : IScaleSystemServiceController
    {
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly IScaleSystemDataExporter exporter;
        private readonly IScaleCounterRepository repository;

        public ScaleSystemServiceController(IObjectPersister<ServerSettings> settingsStore, IScaleSystemDataExporter exporter, IScaleCounterRepository repository)
        {
            this.settingsStore = settingsStore;
            this.exporter = exporter;
            this.repository = repository;
        }

        public void Init()
        {
            LaunchExportProcess();
        }

        public void ExportBarcodes()
        {
            var scaleCounters = repository.FindAll();
            var workingFolder = GetScaleSystemWorkingFolder();
            exporter.CreateBarcodesFile(scaleCounters, workingFolder);
            LaunchExportProcess();
        }

        public ScaleExportSummary ExportAll()
        {
	        var scaleCounters = repository.FindAll();
	        var workingFolder = GetScaleSystemWorkingFolder();
            // Only the full export checks that the folder exists, and it throws a localized
            // ApplicationException when it does not; ExportBarcodes has no such check.
            if (!Directory.Exists(workingFolder)) throw new ApplicationException(Localize.Text(Res.Msg.MSG_INVALID_SCALE_SYSTEM_EXPORTER_PATH));
	        // Here the program is launched before the files are written, whereas ExportBarcodes
	        // writes the file first and launches afterwards.
	        LaunchExportProcess();
            return exporter.CreateAllDataFiles(scaleCounters, workingFolder);
        }

	    private string GetScaleSystemWorkingFolder()
        {
            return settingsStore.Load().ScaleSystemWorkingFolder;
        }

        private void LaunchExportProcess()
        {
            var serverSettings = settingsStore.Load();
            if (!serverSettings.EnableScaleSystemModule) return;
            var fileName = serverSettings.ScaleSystemExporterPath;
            var processName = Path.GetFileNameWithoutExtension(fileName);
            // Compares the file name without its extension against every running process, so a
            // running instance with that name from any path blocks a new launch.
            if (Process.GetProcesses().Any(x => x.ProcessName == processName)) return;
            var dirName = Path.GetDirectoryName(fileName);
            // The program runs with its own folder as its working directory, not the server's.
            Process.Start(new ProcessStartInfo { FileName = fileName, WorkingDirectory = dirName });
        }
    }
}

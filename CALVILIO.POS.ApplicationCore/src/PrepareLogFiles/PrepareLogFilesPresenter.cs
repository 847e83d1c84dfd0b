/*
 * Presenter that launches GetLogs.exe from the application folder with elevated rights. A missing
 * executable and a failed launch are each reported to the user through the injected message box,
 * and only the launch failure is logged. In both cases Result stays completed.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using log4net;

namespace CALVILIO.POS.ApplicationCore.PrepareLogFiles {
    public class PrepareLogFilesPresenter : Presenter, IPrepareLogFilesPresenter {
        private readonly ISystemEnvironment environment;
        private readonly IProcessManager process;
        private readonly IFileSystem fileSystem;
        private readonly ILog logger;

        public PrepareLogFilesPresenter(ISystemEnvironment environment, IProcessManager process, IFileSystem fileSystem, ILog logger) {
            this.environment = environment;
            this.logger = logger;
            this.fileSystem = fileSystem;
            this.process = process;
        }

        public override void Execute() {
            var prepareLogFilesFullPath = System.IO.Path.Combine(environment.ApplicationLocation, "GetLogs.exe");

            // Checking first turns a missing tool into a clear message instead of an error from
            // starting the process.
            if (!fileSystem.ExistsFile(prepareLogFilesFullPath)) {
                MessageBox.Show(Localize.Text(Res.Msg.MSG_CANNOT_FIND_COMPONENT_TO_PREPARE_LOG_FILES), Localize.Text(Res.Common.WARNING), System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            try {
                process.RunElevated(prepareLogFilesFullPath, "");
            }
            catch (System.Exception ex) {
                MessageBox.Show(Localize.Text(Res.Msg.MSG_CANNOT_PREPARE_LOG_FILES), Localize.Text(Res.Common.WARNING), System.Windows.Forms.MessageBoxIcon.Warning);
                logger.Error("No se han podido preparar los ficheros de log", ex);
            }
        }
    }
}

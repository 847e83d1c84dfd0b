/*
 * Routes unhandled exceptions to one handler that logs them, shows an error dialog on the UI
 * thread and then ends the process with exit code -2. The constructor prepares UIThreadChecker,
 * and AttachToUnhandledExceptions must be called to hook both the AppDomain event and the Windows
 * Forms thread event.
 */
using System;
using System.Windows.Forms;
using log4net;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Impl;

namespace CALVILIO.POS.ApplicationCore.Common {
    public class GlobalExceptionHandler {
        public const int UNHANDLED_EXCEPTION_ERROR_CODE = -2;

        private readonly ILog logger;

        public GlobalExceptionHandler(ILog logger) {
            this.logger = logger;
            
            // This is set up here so that UIThreadChecker.Invoke in the handler can reach the UI
            // thread even when the exception came from a background thread.
            UIThreadChecker.Initialize(new ControlBasedUIThreadChecker());
        }

        public void AttachToUnhandledExceptions() {
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledDomainException;
            Application.ThreadException += OnThreadException;
        }

        private void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) {
            HandleUnexpectedException(e.Exception);
        }

        private void HandleUnexpectedException(Exception ex) {
            // The exception is logged before any UI work, so it is recorded even if the dialog
            // fails.
            logger.Fatal("Error inesperado", ex);

            UIThreadChecker.Invoke(() => {
                Taskbar.Show();

                var view = new UnhandledExceptionView();
                view.BindTo(ex);

                view.ShowOwnedDialog();
            });

            Environment.Exit(UNHANDLED_EXCEPTION_ERROR_CODE);
        }

        private void OnUnhandledDomainException(object sender, UnhandledExceptionEventArgs args) {
            // ExceptionObject is typed as object and need not be an Exception, so a generic
            // Exception with a localized message is created in its place.
            HandleUnexpectedException(args.ExceptionObject as Exception ?? new Exception(Localize.Text(Res.Msg.MSG_UNKNOWN_ERROR)));
        }
    }
}

/*
 * Restarts the local service, named by a string literal, inside a progress view, and refuses to
 * run while a process named wizard exists. Execute checks IsWizardRunning first, and either warns
 * and marks the presenter failed or hands over to RestartService. RestartService's body runs as
 * the view's work callback: check the service is installed, stop it, confirm through IServerState
 * that it stopped, start it, then poll the state until it leaves the starting phase, the time runs
 * out or the user cancels. The outcome is shown in a message box; any exception along the way is
 * logged, shown and marks failure.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;
using log4net;

namespace CALVILIO.POS.ServerCfgApplication.Management.Service
{
    public class RestartServicePresenter : Presenter, IRestartServicePresenter
    {
        private readonly IProgressView view;
        private readonly IServiceControlManager serviceControlManager;
        private readonly IServerState state;
        private readonly ILog logger;

        public RestartServicePresenter(IProgressView view, IServiceControlManager serviceControlManager, IServerState state, ILog logger)
        {
            this.view = view;
            this.logger = logger;
            this.serviceControlManager = serviceControlManager;
            this.state = state;
        }

        public override void Execute()
        {
            if (IsWizardRunning())
            {
                base.MessageBox.Show(Localize.Text(Res.Msg.MSG_WIZARD_CANNOT_BE_RUNNING_DURING_SERVICE_RESTART), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Warning);
                SetFailed();
            }
            else
                RestartService();
        }

        private void RestartService()
        {
            view.Show(Localize.Text(Res.Msg.MSG_RESTART_SERVICE), Localize.Text(Res.Msg.MSG_SERVICE_IS_RESTARTING_PLEASE_WAIT), v =>
            {
                v.DynamicMessage = Localize.Text(Res.Msg.MSG_RESTARTING_SERVICE_GETTING_STATUS);
                try
                {
                    // A missing service is raised as an exception so that it reaches the shared
                    // catch block below, which logs it, shows it and calls SetFailed.
                    if (serviceControlManager.IsInstalled("Ágora") == false)
                        throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_SERVICE_IS_NOT_INSTALLED_IN_THIS_MACHINE));

                    v.DynamicMessage = Localize.Text(Res.Msg.MSG_RESTARTING_SERVICE_STOPPING);
                    serviceControlManager.StopService("Ágora", TimeSpan.FromMinutes(2));

                    // The stop is confirmed through the server state rather than the service
                    // controller; unless that reports stopped, the start is never attempted.
                    if (!state.IsStopped())
                        throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_RESTARTING_SERVICE_STOP_FAILED));

                    v.DynamicMessage = Localize.Text(Res.Msg.MSG_RESTARTING_SERVICE_STARTING);
                    serviceControlManager.StartService("Ágora", TimeSpan.FromMinutes(2));

                    // The deadline is taken before the 5-second pause, so the polling loop itself
                    // gets at most about 2 minutes 55 seconds, checking every 100 ms.
                    DateTime startTimeOut = DateTime.Now;
                    Thread.Sleep(TimeSpan.FromSeconds(5));

                    while (state.IsStarting() && DateTime.Now < startTimeOut.AddMinutes(3) && v.CancelProcess == false)
                        Thread.Sleep(100);

                    // The state is read again after the loop, so a cancel or timeout while still
                    // starting gives the timeout message; if the state is none of starting,
                    // started or stopped, no message appears, yet SetCompleted still runs.
                    if (state.IsStarting())
                    {
                        v.ShowMessageBox(Localize.Text(Res.Msg.MSG_RESTARTING_SERVICE_TIMEOUT), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Error);
                    }
                    else if (state.IsStarted())
                    {
                        v.ShowMessageBox(Localize.Text(Res.Msg.MSG_RESTARTING_SERVICE_RESTARTED), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Information);
                    }
                    else if (state.IsStopped())
                    {
                        v.ShowMessageBox(Localize.Text(Res.Msg.MSG_RESTARTING_SERVICE_FAILED), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Error);
                    }

                    SetCompleted();
                }
                catch (Exception e)
                {
                    logger.Error("No se pudo reiniciar el servicio de Ágora", e);
                    v.ShowMessageBox(Localize.Text(Res.Msg.MSG_RESTARTING_SERVICE_ERROR, e.Message), Localize.Text(Res.Common.ERROR), MessageBoxIcon.Error);
                    SetFailed();
                }
            });
        }

        /// <summary>
        /// Virtual so the process check can be replaced; any process with that name counts, however
        /// many there are.
        /// </summary>
        public virtual bool IsWizardRunning()
        {
            return Process.GetProcessesByName("wizard").Any();
        }
    }
}

/*
 * Keeps the menu view's status current by polling on a background thread. Start first shows a
 * connecting status with the stored settings. The thread then loops: it reloads the POS settings,
 * asks the bus for the backup state and for the POS with the configured id, and passes the results
 * to the presenter. Pause makes the loop skip its work while it still wakes on schedule, Resume
 * wakes it at once, and Stop ends it. Failures are logged and never end the loop.
 */
using System;
using System.Linq;
using System.Threading;
using log4net;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.PosConfiguration.Menu;
using CALVILIO.POS.PosConfiguration.Services;
using CALVILIO.POS.ApplicationCore.UI;

namespace CALVILIO.POS.PosConfiguration.Services.Impl
{
    public class MenuViewStateManager : IMenuViewStateManager
    {
        private readonly IConfigurationFacade configurationFacade;
        private readonly IObjectPersister<PosSettings> posSettingsStore;
        private readonly ILog logger;
        private IMenuViewPresenter presenter;

        /// <summary>
        /// Resume and Stop set this event to end the 15-second wait early. Being auto-reset, it
        /// releases the waiting thread once and then resets itself.
        /// </summary>
        private readonly AutoResetEvent waitEvent = new AutoResetEvent(false);
        private bool exit;
        private bool paused;
        private Thread statusThread;

        public MenuViewStateManager(IConfigurationFacade configurationFacade,
            IObjectPersister<PosSettings> posSettingsStore,
            ILog logger)
        {
            this.configurationFacade = configurationFacade;
            this.logger = logger;

            this.posSettingsStore = posSettingsStore;
        }

        #region IMenuViewStateManager Members

        public void Start(IMenuViewPresenter presenter)
        {
            this.presenter = presenter;

            if (statusThread != null)
            {
                // Only one polling thread may run per instance, so a second Start is refused.
                throw new ApplicationException("No se puede iniciar dos veces MenuViewStateManager");
            }

            // As a background thread, it does not keep the process alive once the foreground
            // threads end.
            statusThread = new Thread(() => CheckUpdatesAndConfiguration())
            {
                Name = "Ágora - ServerCfg Check Status",
                IsBackground = true
            };

            paused = false;
            exit = false;
            // Runs on the caller's thread before polling starts, so the view shows something until
            // the first poll finishes.
            ShowInitialConfiguration();
            statusThread.Start();
        }

        private void ShowInitialConfiguration()
        {
            presenter.ShowPosStatus(Localize.Text(Msg.MSG_CONNECTING_TO_SERVER));
            presenter.ShowServerStatus(posSettingsStore.Load());
        }

        public void Pause()
        {
            paused = true;
        }

        public void Resume()
        {
            paused = false;
            waitEvent.Set();
        }

        public void Stop()
        {
            paused = false;
            exit = true;
            waitEvent.Set();
        }
        #endregion

        private void CheckUpdatesAndConfiguration()
        {
            while (!exit)
            {
                if (!paused)
                {
                    try
                    {
                        var posSettings = posSettingsStore.Load();

                        CheckBackupState(posSettings);
                        ShowStatus(posSettings);
                    }
                    catch (Exception ex)
                    {
                        logger.Warn("No se ha podido cargar la configuración del TPV", ex);
                    }
                }
                // The wait happens even while paused, so a paused loop still checks its flags
                // every 15 seconds unless Resume or Stop wakes it first.
                waitEvent.WaitOne(TimeSpan.FromSeconds(15), false);
            }
        }

        private void CheckBackupState(PosSettings settings)
        {
            try
            {
                var backupState = configurationFacade.GetBackupState(settings.PosBusUrl);
                presenter.ShowBackupState(backupState);
            }
            catch (Exception ex)
            {
                logger.Warn("No ha sido posible obtener el estado de copias de seguridad", ex);
            }
        }

        private void ShowStatus(PosSettings posSettings)
        {
            string posStatus;
            try
            {
                var pos = configurationFacade.GetAllPos(posSettings.PosBusUrl)
                                        .FirstOrDefault(p => p.Id == posSettings.PosId);
                // For example, PosId 3 with a bus entry named Bar shows "3 - Bar". If no entry has
                // that id, the not-exists message with the id is shown.
                posStatus = pos == null ? Localize.Text(Msg.MSG_POS_DOES_NOT_EXISTS, posSettings.PosId) :
                                            string.Format("{0} - {1}", pos.Id, pos.Name);
            }
            catch (Exception ex)
            {
                // If the bus cannot be reached, the status falls back to the connecting text while
                // the stored settings are still shown.
                posStatus = Localize.Text(Msg.MSG_CONNECTING_TO_SERVER);
                logger.Warn("No se ha podido comprobar la información del servidor", ex);
            }

            presenter.ShowPosStatus(posStatus);
            presenter.ShowServerStatus(posSettings);
        }
    }
}

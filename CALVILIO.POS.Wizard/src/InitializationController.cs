/*
 * Runs the wizard's start-up behind a splash dialog whose Initialize event drives
 * PerformInitialization. After an admin check, a pool thread configures the container, optionally
 * creates the initial database, checks the environment, configures NHibernate and builds the
 * WizardState, while the calling thread pumps messages until it signals. Then the wizard
 * controller runs with that state and the Ágora service is restarted unless the user cancelled.
 */
namespace CALVILIO.POS.Wizard
{
    using ApplicationCore.Common;
    using ApplicationCore.UI;
    using ApplicationCore.UI.Controls;
    using Common.Localization;
    using Common.Localization.Impl;
    using static Common.Localization.Res;
    using Server.Services;
    using log4net;
    using NHibernate.Event;
    using Infrastructure.Configuration.Impl;
    using Infrastructure.Extensions;
    using Infrastructure.NHUtils;
    using Infrastructure.System;
    using Infrastructure.System.Impl;
    using Stack.Castle;
    using System;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using ViewModel;
    using Wizard.Services;
    using Wizard.UI;
    using CALVILIO.POS.Infrastructure.DB;
    using CALVILIO.POS.ServerCfgApplication.DataLoaders;

    public class InitializationController
    {
        private readonly SplashScreenView splashScreenView;
        private readonly HibernateSettingsStore hibernateSettingsStore;
        private readonly bool isRunningInInstallMode;
        private readonly bool isRunningInLiteMode;
        private readonly ILog logger;

        /// <summary>
        /// Null until the worker thread builds it; Program treats null, like a cancelled state, as
        /// failure and exits with 1.
        /// </summary>
        public WizardState State
        {
            get;
            private set;
        }

        public InitializationController(bool isRunningInInstallMode, bool isRunningInLiteMode)
        {
            UIThreadChecker.Initialize(new ControlBasedUIThreadChecker());

            this.isRunningInInstallMode = isRunningInInstallMode;
            this.isRunningInLiteMode = isRunningInLiteMode;
            this.splashScreenView = new SplashScreenView { TopMost = true };
            this.hibernateSettingsStore = new HibernateSettingsStore();
            this.logger = LogManager.GetLogger(typeof(InitializationController));
        }

        /// <summary>
        /// Program reads State as soon as this returns, so the whole start-up and the wizard itself
        /// must complete within the splash dialog's Initialize handler.
        /// </summary>
        public void Start()
        {
            this.splashScreenView.Initialize += this.PerformInitialization;
            this.splashScreenView.ShowOwnedDialog();
        }

        private bool EnsureUserIsAdmin()
        {
            var isAuthorized = new SystemEnvironment().IsCurrentUserInAdminRole;
            if (!isAuthorized)
            {
                new CALVILIO.Windows.Forms.DefaultMessageBoxProvider().Show(this.splashScreenView, Localize.Text(Msg.MSG_ADMIN_PRIVILIGES_ARE_REQUIRED_TO_EXECUTE_WIZARD), Localize.Text(Common.WARNING), MessageBoxIcon.Warning);
                // Returns false after hiding the splash, so PerformInitialization stops and State
                // keeps its initial null.
                splashScreenView.Hide();
            }
            return isAuthorized;

        }

        private void PerformInitialization()
        {
            var proceed = this.EnsureUserIsAdmin();
            if (!proceed)
            {
                return;
            }


            // Signalled by the worker when it finishes, on success or after a failed environment
            // check; controller and readyToStart are written by the worker and read only after
            // this is set.
            var wait = new ManualResetEvent(false);

            this.State = null;
            IWizardController controller = null;
            var readyToStart = false;

            ThreadPool.QueueUserWorkItem(x =>
            {
                // The container is not configured yet, so the language code comes straight from
                // the default language store through a FileSystem instance instead of through IoC.
                this.splashScreenView.UpdateStatusFromAnyThread(Localize.Text(new DefaultApplicationLanguageStore(new CALVILIO.Common.System.Impl.FileSystem()).GetDefaultLanguageCode(), Msg.MSG_LOADING_COMPONENTS));
                new ContainerConfigurator().Configure();

                if (this.isRunningInInstallMode)
                {
                    this.splashScreenView.UpdateStatusFromAnyThread(Localize.Text(Msg.MSG_CREATING_INITIAL_DATABASE));
                    this.CreateInitialDB();
                }

                this.splashScreenView.UpdateStatusFromAnyThread(Localize.Text(Msg.MSG_CHECKING_ENVIRONMENT));
                var environmentChecker = new EnvironmentChecker(this.hibernateSettingsStore);
                var environmentOk = environmentChecker.Check(this.splashScreenView);
                if (environmentOk)
                {
                    this.splashScreenView.UpdateStatusFromAnyThread(Localize.Text(Msg.MSG_CHECKING_DATABASE_CONNECTION));
                    // Needs the configured container: the post-load listeners are built from
                    // repositories resolved through IoC.
                    new UnitOfWorkConfigurator().Configure(
                        HibernateSettingsStore.DefaultNHibernateConfigurationFile,
                        new IPostLoadEventListener[]
                        {
                            new EscPosTemplatePostLoadListener(IoC.Resolve<Domain.Repositories.IEscPosTemplateConfigurationRepository>()),
                            new RdlTemplatePostLoadListener(IoC.Resolve<Domain.Repositories.IRdlBodyRepository>()),
                            new AdminProfilePostLoadListener(IoC.Resolve<Domain.Repositories.ICustomPermissionRepository>())
                        });

                    var wizardStateFactory = IoC.Resolve<IWizardStateFactory>();
                    this.State = wizardStateFactory.Create(this.isRunningInLiteMode);
                    controller = IoC.Resolve<IWizardController>();
                    readyToStart = true;
                }

                // Runs whether or not the environment was OK; UIThreadChecker marshals the call
                // because this code is on a pool thread.
                UIThreadChecker.Invoke(() => this.splashScreenView.Hide());
                wait.Set();
            });

            // Polls every 25 ms and pumps messages in between so the splash can repaint, show
            // status text and process the worker's marshalled calls.
            while (!wait.WaitOne(25, false))
            {
                Application.DoEvents();
            }

            if (!readyToStart)
            {
                return;
            }

            controller.Start(this.State);

            if (!this.State.IsCancelled)
            {
                this.RestartServer();
            }
        }

        /// <summary>
        /// Creates the database from the stored NHibernate settings, then loads default data for
        /// the default language into it, using the container configured earlier on the same worker
        /// thread.
        /// </summary>
        private void CreateInitialDB()
        {
            var dbCreator = IoC.Resolve<IDBCreator>();
            var loader = IoC.Resolve<DefaultDataLoader>();
            var language = IoC.Resolve<IDefaultApplicationLanguageStore>().GetDefaultLanguageCode();

            var hibernateSettings = this.hibernateSettingsStore.Load();
            dbCreator.CreateFrom(hibernateSettings);
            loader.LoadData(hibernateSettings, language);
        }

        /// <summary>
        /// Failures are shown and logged, not rethrown, so a service that will not restart does not
        /// change the exit code Program computes.
        /// </summary>
        private void RestartServer()
        {
            try
            {
                var serviceControlManager = IoC.Resolve<IServiceControlManager>();
                var serverState = IoC.Resolve<IServerState>();

                // Start
                if (!serviceControlManager.IsInstalled("Ágora"))
                {
                    throw new InvalidOperationException(Localize.Text(Msg.MSG_WINDOWS_SERVICE_NOT_INSTALLED, "Ágora"));
                }
                // The restart gets its own three-minute limit; after it, IServerState is polled
                // every 100 ms and a timeout is thrown once more than 90 seconds pass, roughly 900
                // polls.
                serviceControlManager.RestartService("Ágora", TimeSpan.FromMinutes(3));
                var startTime = DateTime.Now;
                while (!serverState.IsStarted())
                {
                    Thread.Sleep(100);
                    if ((DateTime.Now - startTime).TotalSeconds > 90)
                    {
                        throw new InvalidOperationException(Localize.Text(Msg.WINDOWS_SERVICE_START_TIMEOUT));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(splashScreenView, Localize.Text(Msg.MSG_WINDOWS_SERVICE_CANNOT_BE_RESTARTED, "Ágora", ex.Message), Localize.Text(Common.WARNING), MessageBoxButtons.OK);
                logger.Error("No se ha podido reinicar el servicio", ex);
            }
        }
    }
}

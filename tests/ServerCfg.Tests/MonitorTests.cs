/*
 * Tests parts of the server monitor: finding an open monitor window by its localized title,
 * building the status from the server's state, resolving the presenters its menus open from the
 * program's container, the restart wizard check while processes come and go, and a licence
 * activation refused by a local licence server. Presenters and services are built directly, with
 * null dependencies where the test doesn't use them; the container tests configure it as the
 * program does.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CALVILIO.Common.System.Impl;
using CALVILIO.POS.ApplicationCore.Backup;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.Services.Impl;
using CALVILIO.POS.ServerCfgApplication;
using CALVILIO.POS.ServerCfgApplication.IoC;
using CALVILIO.POS.ServerCfgApplication.Management.License;
using CALVILIO.POS.ServerCfgApplication.Management.Modules;
using CALVILIO.POS.ServerCfgApplication.Management.Monitor;
using CALVILIO.POS.ServerCfgApplication.Management.Service;
using CALVILIO.POS.ServerCfgApplication.Services;
using CALVILIO.POS.ServerCfgApplication.Services.Impl;
using CALVILIO.Stack.Castle;
using LicenceServer;
using MachineIdGenerator = CALVILIO.POS.Licensing.Impl.MachineIdGenerator;
using Xunit;

namespace ServerCfg.Tests
{
    /// <summary>
    /// The server monitor (ServerCfg with no command): finding a monitor already open on the display
    /// (xvfb-run), its status reading, the screens its menus open, the restart's wizard check and the
    /// licence activation.
    /// </summary>
    public class MonitorTests
    {
        [Fact]
        public void ASecondStartFindsTheMonitorAlreadyOpenByItsTitle()
        {
            // All six dependencies are null and only TryRestoreExistingInstance is called, first
            // with no monitor window open, so it must report false.
            var presenter = new ServerMonitorPresenter(null, null, null, null, null, null);
            Assert.False(presenter.TryRestoreExistingInstance());

            // A plain form with the monitor's localized title plays the open monitor, since the
            // search goes by title.
            using (var monitor = new Form { Text = Localize.Text(Res.Cfg.SERVER_MONITOR) })
            {
                monitor.Show();
                // DoEvents lets the form's window be created and shown before the second search.
                Application.DoEvents();

                Assert.True(presenter.TryRestoreExistingInstance());
            }
        }

        [Fact]
        public void TheStatusShowsTheServersMessageAndState()
        {
            var state = new ServerState(new FileSystem());
            // The state is set to stopped and given a message; GetStatus must pass the message
            // through and report the server as not running.
            state.Stopped();
            state.SetMessage("Servidor detenido");

            var status = new ServerMonitorService(null, null, state, new BackupState(new FileSystem()), new SystemEnvironment()).GetStatus();

            Assert.Equal("Servidor detenido", status.ServerState);
            Assert.False(status.ServerIsRunning);
        }

        [Fact]
        public void TheMenusScreensResolveFromTheProgramsContainer()
        {
            // Empty arguments configure the container as for the monitor, and each presenter
            // behind a menu must then resolve.
            new ContainerConfigurator().ConfigureContainer(new CommandLineArgs());

            Assert.NotNull(IoC.Resolve<IRestartServicePresenter>());
            Assert.NotNull(IoC.Resolve<IRestoreBackupPresenter>());
            Assert.NotNull(IoC.Resolve<IActivateModulesPresenter>());
            Assert.NotNull(IoC.Resolve<IConfigureIntegrationServicesPresenter>());
            Assert.NotNull(IoC.Resolve<IActivateLicensePresenter>());
        }

        [Fact]
        public void TheRestartsWizardCheckDoesNotFailWhenOtherProcessesEndDuringIt()
        {
            var presenter = new RestartServicePresenter(null, null, null, null);
            var stop = false;
            // The thread keeps starting /bin/true and waiting for it, so processes start and end
            // while the check lists them.
            var shortProcesses = new Thread(() =>
            {
                while (!stop)
                    using (var process = Process.Start(new ProcessStartInfo("/bin/true") { UseShellExecute = false }))
                        process.WaitForExit();
            });
            shortProcesses.Start();
            try
            {
                // Each of the 300 checks must return false without throwing as processes
                // disappear.
                for (var i = 0; i < 300; i++)
                    Assert.False(presenter.IsWizardRunning());
            }
            finally
            {
                // The flag stops the loop, and Join waits for the last process before the test
                // ends.
                stop = true;
                shortProcesses.Join();
            }
        }

        [Fact]
        public void ALicenceActivationIsRefusedWithTheLicenceServersMessageAndNothingIsStored()
        {
            using (var server = new RefusingLicenceServer())
            {
                // A uniquely named settings file beside the tests points AgoraCenter at the local
                // licence server; it is deleted in the finally block.
                var settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "monitor-" + Guid.NewGuid().ToString("N") + ".settings.xml");
                new ServerSettingsStore(settingsFile).Save(new ServerSettings { AgoraCenter = server.BaseUrl });
                try
                {
                    // As the program does when it starts.
                    MachineIdGenerator.BeginBackgroundGeneration();
                    // The container reads the server settings from that file, so the facade talks
                    // to the local server.
                    new ContainerConfigurator().ConfigureContainer(new CommandLineArgs("--server-settings-file", settingsFile));
                    var facade = IoC.Resolve<ILicensingFacade>();
                    var owner = new LicenseOwner("Bar Prueba SL", "Bar Prueba", "B12345674", new Address("Calle Mayor 1", "Madrid", "Madrid", "28001"), "Ana", "600000000", "bar@example.com", "", "Bar");

                    // Activation must throw InvalidOperationException carrying the key, after the
                    // server has received an Activate_v6 call with that key.
                    var refusal = Assert.Throws<InvalidOperationException>(() => facade.ActivateLicense("12345-ABCDE-12345-ABCDE-12345", owner));

                    Assert.Contains("12345-ABCDE-12345-ABCDE-12345", refusal.Message);
                    Assert.Contains("Activate_v6 12345-ABCDE-12345-ABCDE-12345", server.Received);
                    // After the refusal the key must not count as activated, which shows that
                    // nothing was stored.
                    Assert.False(facade.IsLicenseAlreadyActivated("12345-ABCDE-12345-ABCDE-12345"));
                }
                finally
                {
                    File.Delete(settingsFile);
                }
            }
        }
    }
}

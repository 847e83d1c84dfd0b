/*
 * Drives the server-settings dialog through the presenter that the program's own container
 * resolves. A WinForms timer ticks inside the modal message loop that Run starts. It first types a
 * port that is no number and clicks save, then reads the error that the shared error provider
 * holds for the port box. It then types a valid port and saves again. Afterwards the settings file
 * is read back from disk and deleted.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Common.Localization.Impl;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.PosConfiguration.ServerConfiguration;
using CALVILIO.Stack.Castle;
using CALVILIO.Windows.Forms;
using Xunit;

namespace CALVILIO.POS.PosConfiguration.Tests
{
    /// <summary>Needs a display (xvfb-run): the menu's "Servidor > Configurar" dialog is shown.</summary>
    public class ServerConfigurationTests
    {
        [Fact]
        public void A_port_that_is_no_number_is_marked_and_a_valid_one_is_saved_into_pos_settings()
        {
            // CreateDirectory leaves an existing folder as it is, so this only makes sure the
            // language folder exists before the container is configured.
            Directory.CreateDirectory(LanguageProvider.LANG_FOLDER);
            new ContainerConfigurator().Configure();
            var presenter = IoC.Resolve<IServerConfigurationPresenter>();
            string refusal = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            // Ticks run on the UI thread while the dialog is modal. Until the dialog is open the
            // tick returns early and the timer keeps polling every 100 ms.
            timer.Tick += (sender, e) =>
            {
                var view = Application.OpenForms.OfType<ServerConfigurationView>().FirstOrDefault();
                if (view == null) return;
                // Stopped before the clicks, so a later tick cannot repeat them while they run.
                timer.Stop();
                var port = view.Controls.Find("txtWebPosPort", true)[0];
                var save = (Button)view.Controls.Find("btnSave", true)[0];
                port.Text = "abc";
                save.PerformClick();
                // Read right after the refused save, before the valid port replaces the text.
                refusal = IoC.Resolve<IErrorProvider>().GetError(port);
                port.Text = "9190";
                save.PerformClick();
            };
            timer.Start();
            try
            {
                // Run returns only once the dialog has closed, and the second save is what closes
                // it here.
                Assert.True(presenter.Run().IsCompleted);

                Assert.False(string.IsNullOrEmpty(refusal));
                Assert.Equal(9190, new PosSettingsStore().Load().HttpWebPosPort);
            }
            finally
            {
                timer.Dispose();
                File.Delete(PosSettingsStore.DefaultSettingsFile);
            }
        }
    }
}

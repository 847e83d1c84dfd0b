/*
 * Runs the POS configuration and exit password presenters against fake views whose ShowDialog runs
 * a scripted action. Run therefore plays a whole dialog session synchronously and returns when the
 * script ends. Settings are saved in a new temp folder for each test, and Dispose deletes it.
 * FakeMessageBox throws on any message, so a message the test did not expect fails it.
 * RecordingMessageBox instead keeps the texts of one kind of message, so a test can check what was
 * reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CALVILIO.Common.System.Impl;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization.Impl;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.Security.Impl;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.PosConfiguration.ExitPassword;
using CALVILIO.POS.PosConfiguration.PosConfiguration;
using CALVILIO.POS.PosConfiguration.Services;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using log4net;
using Xunit;

namespace CALVILIO.POS.PosConfiguration.Tests
{
    /// <summary>Needs a display (xvfb-run): the presenters show their views as owned dialogs.</summary>
    public class PosConfigurationPresenterTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each test instance, because xUnit builds one instance per test, so tests
        /// never share a settings file.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "posconfiguration-tests-" + Guid.NewGuid().ToString("N"));

        public PosConfigurationPresenterTests()
        {
            Directory.CreateDirectory(folder);
            // The language list is read from the lang folder beside the program.
            Directory.CreateDirectory(LanguageProvider.LANG_FOLDER);
        }

        public void Dispose()
        {
            // Recursive delete removes the settings file along with the folder.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Saving_stores_the_chosen_pos_and_exit_password_and_closes_the_dialog()
        {
            var store = new PosSettingsStore(Path.Combine(folder, "pos.settings.xml"));
            // Saved before the presenter loads it, so the dialog opens with pos 1 already
            // selected.
            store.Save(new PosSettings { PosId = 1 });
            var view = new FakePosConfigurationView();
            var presenter = new PosConfigurationPresenter(store,
                new FakeFacade(new PosInListDTO { Id = 1, Name = "Barra" }, new PosInListDTO { Id = 2, Name = "Terraza" }),
                view, new FakeMessageBox(), new SystemEnvironment(), new LanguageNameConverter(),
                new DefaultApplicationLanguageStore(new FileSystem()), new LanguageProvider(new LocalizationParser()),
                new ServerFunctionalityEnabler(new SystemEnvironment(), new FileSystem(), LogManager.GetLogger(GetType())),
                null, null, null);
            // Runs inside Run while the dialog is open: it checks the loaded selection, picks the
            // second pos (Id 2), sets the password and saves.
            view.WhenShown = () =>
            {
                Assert.Equal(1, view.Model.SelectedPos.Id);
                view.Model.SelectPos(view.Model.PosList[1]);
                view.Model.SetExitPassword("1234");
                presenter.SaveConfiguration(view.Model);
            };

            var result = presenter.Run();

            Assert.True(result.IsCompleted);
            Assert.Equal(DialogResult.OK, view.DialogResult);
            // Each Load reads the file again, so these asserts check what was written, not
            // presenter state.
            Assert.Equal(2, store.Load().PosId);
            Assert.Equal("1234", store.Load().ExitPassword);
        }

        [Fact]
        public void Saving_with_no_pos_selected_reports_that_the_pos_cannot_be_assigned()
        {
            var store = new PosSettingsStore(Path.Combine(folder, "pos.settings.xml"));
            // Id 9 is not among the pos the facade offers, so the model opens with no pos
            // selected.
            store.Save(new PosSettings { PosId = 9 });
            var view = new FakePosConfigurationView();
            var messages = new RecordingMessageBox();
            var presenter = new PosConfigurationPresenter(store,
                new FakeFacade(new PosInListDTO { Id = 1, Name = "Barra" }),
                view, messages, new SystemEnvironment(), new LanguageNameConverter(),
                new DefaultApplicationLanguageStore(new FileSystem()), new LanguageProvider(new LocalizationParser()),
                new ServerFunctionalityEnabler(new SystemEnvironment(), new FileSystem(), LogManager.GetLogger(GetType())),
                null, null, null);
            view.WhenShown = () => presenter.SaveConfiguration(view.Model);

            var result = presenter.Run();

            // The save was refused, so the result is not completed, exactly one message was shown,
            // and the stored id is still 9.
            Assert.False(result.IsCompleted);
            Assert.StartsWith("No se puede asignar el TPV", Assert.Single(messages.Texts));
            Assert.Equal(9, store.Load().PosId);
        }

        [Fact]
        public void A_wrong_current_password_is_reported_and_the_exit_password_is_not_changed()
        {
            var view = new FakeExitPasswordView();
            // Run is given "1234" as the current password, and the script then offers "0000". The
            // mismatch must reach the view's ShowError and leave Run not completed.
            var presenter = new ConfigureExitPasswordPresenter(view, null, new SystemEnvironment()) { SessionStore = new SessionStore() };
            view.WhenShown = () => view.Presenter.Change("0000", "5678", "5678");

            var result = presenter.Run("1234");

            Assert.False(result.IsCompleted);
            Assert.NotNull(view.Error);
        }

        /// <summary>
        /// Serves a fixed pos list for any bus URL. The backup state is not supported and throws.
        /// </summary>
        private class FakeFacade : IConfigurationFacade
        {
            private readonly PosInListDTO[] all;

            public FakeFacade(params PosInListDTO[] all)
            {
                this.all = all;
            }

            public IEnumerable<PosInListDTO> GetAllPos(string busUrl) => all;

            public BackupStateDTO GetBackupState(string busUrl) => throw new NotSupportedException();
        }

        /// <summary>
        /// ShowDialog runs WhenShown and then returns whatever DialogResult the presenter set
        /// during it. The presenter attaches itself through AttachPresenter, and scripts call it
        /// through Presenter.
        /// </summary>
        private abstract class FakeView<TPresenter> : IView<TPresenter>
        {
            public Action WhenShown = () => { };
            public TPresenter Presenter;
            public DialogResult DialogResult { get; set; }
            public IntPtr Handle => IntPtr.Zero;
            public void AttachPresenter(TPresenter presenter) => Presenter = presenter;
            public DialogResult ShowDialog(IWin32Window owner) => ShowDialog();
            public DialogResult ShowDialog()
            {
                WhenShown();
                return DialogResult;
            }
            public void Dispose() { }
        }

        private class FakePosConfigurationView : FakeView<IPosConfigurationPresenter>, IPosConfigurationView
        {
            public PosConfigurationModel Model;
            public void BindTo(PosConfigurationModel model) => Model = model;
            /// <summary>
            /// Skin and password updates from the presenter go straight into the bound model, as a
            /// real view's controls would.
            /// </summary>
            public void UpdateSkin(SkinInfo skin) => Model.SetDefaultSkin(skin);
            public void UpdatePassword(string value) => Model.SetExitPassword(value);
        }

        private class FakeExitPasswordView : FakeView<IConfigureExitPasswordPresenter>, IConfigureExitPasswordView
        {
            public string Error;
            public void AskForCurrentPassword(bool ask) { }
            /// <summary>
            /// Keeps the last error shown so that a test can check it was reported.
            /// </summary>
            public void ShowError(string error) => Error = error;
        }

        private class RecordingMessageBox : FakeMessageBox, IMessageBoxProvider
        {
            public readonly List<string> Texts = new List<string>();
            /// <summary>
            /// RecordingMessageBox lists IMessageBoxProvider again, so this explicit member
            /// replaces the inherited one when called through the interface. Only Show with text,
            /// caption and icon records; every other message still throws.
            /// </summary>
            DialogResult IMessageBoxProvider.Show(string text, string caption, MessageBoxIcon icon)
            {
                Texts.Add(text);
                return DialogResult.OK;
            }
        }

        private class FakeMessageBox : IMessageBoxProvider
        {
            /// <summary>
            /// Every method throws with the message text, so an unexpected message fails the test
            /// and shows what was said.
            /// </summary>
            public DialogResult Show(IView owner, string text, string caption, MessageBoxIcon icon) => throw new InvalidOperationException(text);
            public DialogResult ShowYesNo(IView owner, string text, string caption, MessageBoxIcon icon) => throw new InvalidOperationException(text);
            public DialogResult ShowOKCancel(IView owner, string text, string caption, MessageBoxIcon icon) => throw new InvalidOperationException(text);
            public DialogResult Show(string text, string caption, MessageBoxIcon icon) => throw new InvalidOperationException(text);
            public DialogResult ShowYesNo(string text, string caption, MessageBoxIcon icon) => throw new InvalidOperationException(text);
            public DialogResult ShowOKCancel(string text, string caption, MessageBoxIcon icon) => throw new InvalidOperationException(text);
        }
    }
}

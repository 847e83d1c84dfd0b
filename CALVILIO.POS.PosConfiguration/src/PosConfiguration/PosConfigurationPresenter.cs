/*
 * Drives the POS configuration dialog. Run loads the stored settings, gathers POS entries from the
 * facade along with the skins and languages, binds them to the view and shows it modally. While
 * the dialog is open, the view calls back into SaveConfiguration, Cancel or the three sub-dialog
 * methods, which all share the loaded settings object. Compatibility edits change that object only
 * in memory and reach the store only when SaveConfiguration saves it. Result reports whether a
 * save completed.
 */
using System;
using System.Linq;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.PosConfiguration.ExitPassword;
using CALVILIO.POS.PosConfiguration.Services;
using CALVILIO.Windows.Forms;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.PosConfiguration.PosConfiguration
{
    public class PosConfigurationPresenter : IPosConfigurationPresenter
    {
        private readonly IObjectPersister<PosSettings> settingsStore;
        /// <summary>
        /// Loaded in Run and shared with the callback methods, so those methods must only run after
        /// Run has loaded it, as they do when the open dialog invokes them.
        /// </summary>
        private PosSettings settings;

        private readonly IConfigurationFacade facade;
        private readonly IPosConfigurationView view;
        private readonly IMessageBoxProvider messageBox;
        private readonly ISystemEnvironment environment;
        private readonly ILanguageNameConverter converter;
        private readonly ILanguageProvider languageProvider;
        private readonly IDefaultApplicationLanguageStore languageStore;
        private readonly IServerFunctionalityEnabler serverFunctionalityEnabler;

        private readonly IConfigureExitPasswordPresenter configureExitPassword;
        private readonly ISelectSkinPresenter selectSkinPresenter;
        private readonly ICompatibilityOptionsPresenter compatibilityOptionsPresenter;

        public PosConfigurationPresenter(
            IObjectPersister<PosSettings> settingsStore,
            IConfigurationFacade facade,
            IPosConfigurationView view,
            IMessageBoxProvider messageBox,
            ISystemEnvironment environment,
            ILanguageNameConverter converter,
            IDefaultApplicationLanguageStore languageStore,
            ILanguageProvider languageProvider,
            IServerFunctionalityEnabler serverFunctionalityEnabler,
            IConfigureExitPasswordPresenter configureExitPassword,
            ISelectSkinPresenter selectSkinPresenter,
            ICompatibilityOptionsPresenter compatibilityOptionsPresenter)
        {
            this.settingsStore = settingsStore;
            this.selectSkinPresenter = selectSkinPresenter;
            this.compatibilityOptionsPresenter = compatibilityOptionsPresenter;
            this.configureExitPassword = configureExitPassword;
            this.serverFunctionalityEnabler = serverFunctionalityEnabler;
            this.languageProvider = languageProvider;
            this.languageStore = languageStore;
            this.converter = converter;
            this.environment = environment;
            this.messageBox = messageBox;
            this.facade = facade;
            this.view = view;
        }

        public Result Result { get; private set; }

        public Result Run()
        {
            try
            {
                // Preset to failure, so closing the window without a successful save keeps this
                // value; ShowOwnedDialog returns only after the view closes.
                Result = Result.Failure();

                settings = settingsStore.Load();

                this.view.AttachPresenter(this);
                // Only entries of the POS type, the one type the model accepts, are offered. A stored
                // PosId belonging to another type matches none, leaving no POS selected. A duplicate Id
                // makes SingleOrDefault throw, which the catch reports.
                var localPosInMobileMode = facade.GetAllPos(settings.PosBusUrl).Where(p => p.Type == CALVILIO.POS.Common.Restaurant.PosType.POS).ToArray();
                var skins = SkinManager.GetAllSkins();

                // Falls back to the first skin when the saved name matches none; an empty skin
                // list throws here and ends up in the catch.
                var defaultSkin = skins.FirstOrDefault(x => x.Name == SkinManager.GetSelectedSkinName()) ?? skins[0];
                // Languages are shown by name, and SaveConfiguration turns the chosen name back
                // into a code with GetCode.
                this.view.BindTo(new PosConfigurationModel(localPosInMobileMode, localPosInMobileMode.SingleOrDefault(x => x.Id == settings.PosId), languageProvider.GetAvailableLanguageCodes().Select(x => converter.GetName(x)).ToArray(), converter.GetName(languageStore.GetDefaultLanguageCode()),serverFunctionalityEnabler.IsServerFunctionalityEnabled(),defaultSkin, settingsStore.Load().ExitPassword));
                this.view.ShowOwnedDialog();
            }
            catch (Exception ex)
            {
                // Any failure while loading or showing, not only one from the POS list, is
                // reported with this message and the exception text.
                this.messageBox.Show(Localize.Text(Res.Msg.MSG_POS_LIST_NOT_AVAILABLE, ex.Message), Localize.Text(Res.Common.WARNING), System.Windows.Forms.MessageBoxIcon.Information);
                Result = Result.Failure();
            }

            return Result;
        }

        public void SaveConfiguration(PosConfigurationModel model)
        {
            try
            {
				// Without write access nothing is saved: an elevated restart is attempted, and
				// Result and DialogResult stay as they were.
				if(!environment.CanWriteToAppLocation)
				{
					environment.TryRestartCurrentProcessAsAdmin(Localize.Text(Res.Msg.MSG_USER_CAN_NOT_WRITE_TO_APP_LOCATION));
					return;
				}

                // A null SelectedPos throws here, and the catch then reports an empty POS name.
                settings.PosId = model.SelectedPos.Id;
                settings.ExitPassword = model.ExitPassword;

                // The saved object also carries any compatibility options accepted earlier through
                // SetCompatibilityOptions.
                settingsStore.Save(settings);

                this.view.DialogResult = System.Windows.Forms.DialogResult.OK;

                // Skin and language are written after the settings, so if either throws, Result
                // becomes failure while the settings already saved stay saved.
                SkinManager.SaveSelectedSkin(model.DefaultSkin.Name);

                // The default language is left unchanged when the model is in server mode.
                if (!model.IsServer)
                {
                    languageStore.SetDefaultLanguageCode(converter.GetCode(model.DefaultLanguage));
                }

                Result = Result.Completed();
            }
            catch (Exception ex)
            {
                this.messageBox.Show(Localize.Text(Res.Msg.MSG_POS_CANNOT_BE_ASSIGNED, model.SelectedPos != null ? model.SelectedPos.Name : string.Empty, ex.Message), Localize.Text(Res.Common.WARNING), System.Windows.Forms.MessageBoxIcon.Information);
                Result = Result.Failure();
            }
        }

        public void Cancel()
        {
            Result = Result.Failure();
            this.view.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        public void SetCompatibilityOptions()
        {
            // The dialog starts from the current settings, and its values are copied back only
            // when it completes, so cancelling leaves the settings untouched.
            var result = compatibilityOptionsPresenter.Run(new CompatibilityOptionsContext(settings.DisableHardwareAcceleration, settings.FixTouchEvents, settings.OverrideRegionslSystemConfiguration, settings.RegionalISOCode));

            if (result.IsCompleted)
            {
                settings.DisableHardwareAcceleration = result.Value.DisableHardwareAcceleration;
                settings.FixTouchEvents = result.Value.FixTouchEvents;
                settings.OverrideRegionslSystemConfiguration = result.Value.OverrideRegionslSystemConfiguration;
                settings.RegionalISOCode = result.Value.RegionalISOCode;
            }
        }

        public void ChangeExitPassword(string currentPassword)
        {
            // The new password only updates the view; it reaches the settings through
            // model.ExitPassword when SaveConfiguration runs.
            var result = configureExitPassword.Run(currentPassword);

            if (result.IsCompleted)
            {
                this.view.UpdatePassword(result.Value);
            }			
        }

		public void ChangeSkin(SkinInfo currentSkin, SkinInfo[] availableSkins)
		{
		    // The skins are copied into a new array, so the context, which keeps the array as
		    // given, does not share the caller's instance.
		    var result = selectSkinPresenter.Run(new SelectSkinContext(currentSkin, availableSkins.ToArray()));

            if (result.IsCompleted)
            {
                this.view.UpdateSkin(result.Value);
            }
        }
    }
}

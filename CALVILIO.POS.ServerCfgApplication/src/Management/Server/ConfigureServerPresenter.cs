/*
 * Runs a modal dialog that edits database (Hibernate) settings, server ports and SSL flags, and
 * the default application language, then stores them. Execute loads the stored values into the
 * view and shows it. The view then calls back into CheckConnection, Cancel or Save. Save stores
 * nothing unless the database connection works and the application location is writable. Its
 * Result tells the caller whether the service must be restarted.
 */
using System.Linq;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.Services;

namespace CALVILIO.POS.ServerCfgApplication.Management.Server
{
  /// <summary>
  /// The NextAction result carries RestartService or None to the caller once the dialog closes.
  /// </summary>
  public class ConfigureServerPresenter : Presenter<NextAction>, IConfigureServerPresenter
  {
    private readonly IConfigureServerView view;
    private readonly IObjectPersister<HibernateSettings> hibernateSettingsStore;
    private readonly IObjectPersister<ServerSettings> serverSettingsStore;
    private readonly ICheckConnectionController connectionController;
    private readonly IConnectionChecker connectionChecker;
    private readonly ISystemEnvironment environment;
    private readonly ILanguageNameConverter converter;
    private readonly IDefaultApplicationLanguageStore languageStore;
    private readonly ILanguageProvider languageProvider;
    private readonly ILocalizerFactory localizerFactory;

    public ConfigureServerPresenter(IConfigureServerView view,
                                    IObjectPersister<HibernateSettings> hibernateSettingsStore,
                                    ICheckConnectionController connectionController,
                                    IConnectionChecker connectionChecker,
                                    IObjectPersister<ServerSettings> serverSettingsStore,
                                    ISystemEnvironment environment,
                                    ILanguageNameConverter converter,
                                    IDefaultApplicationLanguageStore languageStore,
                                    ILanguageProvider languageProvider,
                                    ILocalizerFactory localizerFactory)
    {
      this.view = view;
      this.localizerFactory = localizerFactory;
      this.languageProvider = languageProvider;
      this.languageStore = languageStore;
      this.converter = converter;
      this.environment = environment;
      this.serverSettingsStore = serverSettingsStore;
      this.connectionChecker = connectionChecker;
      this.connectionController = connectionController;
      this.hibernateSettingsStore = hibernateSettingsStore;
    }

    public override void Execute()
    {
      // The view works with language display names, so codes are turned into names here, and
      // chosen names are turned back into codes with converter.GetCode.
      string[] availableLanguages = languageProvider.GetAvailableLanguageCodes()
                                                    .Select(x => converter.GetName(x))
                                                    .ToArray();

      view.AttachPresenter(this);
      view.BindTo(converter.GetName(languageStore.GetDefaultLanguageCode()), availableLanguages);

      view.BindTo(serverSettingsStore.Load());
      view.BindTo(hibernateSettingsStore.Load());
      // Web POS configuration is enabled for any installation type whose numeric value is nonzero.
      view.EnableWebPosConfiguration = (uint)serverSettingsStore.Load().InstallationType != 0;

      ShowOwnedDialog(view);
    }

    public void CheckConnection(HibernateSettings hibernateSettings)
    {
      // Passes the unsaved settings from the view to the connection controller and stores nothing.
      connectionController.Execute(hibernateSettings);
    }

    public void Cancel()
    {
      // Leaves Result as a failure and closes the dialog with Cancel.
      Result = Result<NextAction>.Failure();
      view.DialogResult = DialogResult.Cancel;
    }

    public bool CanConnectToDataBase(HibernateSettings settings)
    {
      // Only CheckConnectionResult.OK counts as success. Any other result shows a warning and
      // returns false.
      bool canConnect = connectionChecker.Check(settings.ConnectionString) == CheckConnectionResult.OK;

      if(!canConnect)
      {
        base.MessageBox.Show(Localize.Text(Res.Msg.MSG_INVALID_DATABASE_PARAMETERS), Localize.Text(Res.Common.WARNING),
                             MessageBoxIcon.Warning);
      }

      return canConnect;
    }

    public bool ServiceMustBeRestarted(HibernateSettings newHibernateSettings,
                                       ServerSettings newServerSettings,
                                       string defaultLanguage)
    {
      var hibernateSettings = hibernateSettingsStore.Load();
      var serverSettings    = serverSettingsStore.Load();
      string oldLanguageCode = languageStore.GetDefaultLanguageCode();
      string newLanguageCode = converter.GetCode(defaultLanguage);

      // Compares against the stored values. Only the Hibernate settings as a whole, the two ports,
      // the two SSL flags and the language code count. For example, HttpPort going from 8080 to
      // 8081 returns true, while other ServerSettings fields such as InstallationType never force
      // a restart.
      return !hibernateSettings.Equals(newHibernateSettings) ||
             serverSettings.HttpAdminPort != newServerSettings.HttpAdminPort ||
             serverSettings.EnableHttpAdminSSL != newServerSettings.EnableHttpAdminSSL ||
             serverSettings.HttpPort != newServerSettings.HttpPort ||
             serverSettings.EnableHttpServerSSL != newServerSettings.EnableHttpServerSSL ||
             oldLanguageCode != newLanguageCode;
    }

    public void Save(HibernateSettings nhSettings,
                     ServerSettings serverSettings,
                     string defaultLanguage)
    {
      // Failure is set first so that each early return below leaves a failed Result. DialogResult
      // stays unset there, so the dialog is not closed as OK.
      Result = Result<NextAction>.Failure();

      if(!CanConnectToDataBase(nhSettings))
      {
        return;
      }

      if(!environment.CanWriteToAppLocation)
      {
        // Without write access nothing is saved, and the process attempts to restart itself as
        // administrator, showing this message.
        environment.TryRestartCurrentProcessAsAdmin(Localize.Text(Res.Msg.MSG_USER_CAN_NOT_WRITE_TO_APP_LOCATION));
        return;
      }

      // This must run before the stores are saved below. ServiceMustBeRestarted reads the stores,
      // and after saving it would compare the new values with themselves and always give None.
      var nextAction = ServiceMustBeRestarted(nhSettings, serverSettings, defaultLanguage)
                         ? NextAction.RestartService
                         : NextAction.None;

      Result = Result<NextAction>.Completed(nextAction);

      hibernateSettingsStore.Save(nhSettings);
      serverSettingsStore.Save(serverSettings);
      SetDefaultLanguage(defaultLanguage);

      view.DialogResult = DialogResult.OK;
    }

    private void SetDefaultLanguage(string defaultLanguage)
    {
      string languageCode = converter.GetCode(defaultLanguage);

      languageStore.SetDefaultLanguageCode(languageCode);
      // Also switches the current thread's localizer, so the new language takes effect on that
      // thread right away as well as being stored.
      localizerFactory.GetCurrentThreadLocalizer().SetLanguageCode(languageCode);
    }

    /// <summary>
    /// Converts a language code to its display name through the same converter Execute uses.
    /// </summary>
    private string Name(string x)
    {
      return converter.GetName(x);
    }
  }
}

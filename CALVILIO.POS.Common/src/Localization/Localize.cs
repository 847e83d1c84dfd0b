/*
 * Static facade that sends each lookup here through a replaceable localizer factory, which
 * defaults to one shared localizer. Language-specific overloads switch that localizer's current
 * language, translate, then switch back. Configure swaps the factory and returns a disposable that
 * restores the previous one.
 */
using System;
using CALVILIO.Common;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Localization.Impl;

namespace CALVILIO.POS.Common.Localization
{
  public static class Localize
  {
    static Localize()
    {
      // Runs once before any member of Localize is first used, so Loc.MSG is set before the first
      // lookup.
      Loc.MSG = new CALVILIOCommonMessages();
    }

    private static readonly ILocalizer DEFAULT_LOCALIZER
      = new Localizer(
          languageProvider: new LanguageProvider(new LocalizationParser()));

    /// <summary>
    /// Invoked on every lookup rather than cached, so a replaced factory takes effect immediately.
    /// </summary>
    public static Func<ILocalizer> LocalizerStore { get; private set; }
      = () => DEFAULT_LOCALIZER;

    public static string CurrentLanguageCode => LocalizerStore().CurrentLanguage.Code;

    public static string Text(LocalizableString locString, params object[] args)
    {
      return String.Format(Text(locString), args);
    }

    public static string Text(LocalizableString locString)
    {
      return LocalizerStore().Translate(locString.Key);
    }

    public static string Text(string languageCode, LocalizableString locString, params object[] args)
    {
      return String.Format(Text(languageCode, locString), args);
    }

    public static string Text(string languageCode, LocalizableString locString)
    {
      var loc = LocalizerStore();
      string oldLang = loc.CurrentLanguage.Code;

      try
      {
        // Changes the localizer's language; the finally block restores the previous code even if
        // the lookup throws.
        loc.SetLanguageCode(languageCode);
        return loc.Translate(locString.Key);
      }
      finally
      {
        loc.SetLanguageCode(oldLang);
      }
    }

    public static string TextByResName(string languageCode, string resName)
    {
      var loc = LocalizerStore();
      string oldLang = loc.CurrentLanguage.Code;

      try
      {
        loc.SetLanguageCode(languageCode);
        return loc[resName];
      }
      finally
      {
        loc.SetLanguageCode(oldLang);
      }
    }

    public static string TextByResName(string resName)
    {
      return LocalizerStore()[resName];
    }

    public static DisposableAction Configure(Func<ILocalizer> localizerStore)
    {
      var oldLocalizer = LocalizerStore;
      // Disposing restores whatever factory was active at this call, so nested Configure scopes
      // unwind correctly when disposed innermost first.
      var disposable = new DisposableAction(() => Configure(oldLocalizer));
      LocalizerStore = localizerStore;
      return disposable;
    }

    public static void ResetToDefaultConfiguration()
      => LocalizerStore = () => DEFAULT_LOCALIZER;
  }
}

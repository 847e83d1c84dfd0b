/*
 * Loads and saves translations of a string key, with a callback that sets the default value, and
 * returns all translations for one language.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Infrastructure.Localization
{
    public interface ITranslatableStringDAO
    {
        TranslatableStringDTO Load(string key, string defaultValue);

        void Save(string key, TranslatableStringDTO translations, Action<string> setDefaultValue);

        IDictionary<string, string> GetTranslations(string languageCode);
    }
}

/*
 * Contract that returns Language objects by code or as the default, and lists the available codes.
 */
using System.Collections.Generic;

namespace CALVILIO.POS.Common.Localization
{
    public interface ILanguageProvider
    {
        Language GetLanguageByCode(string code);
        Language GetDefaultLanguage();

        IEnumerable<string> GetAvailableLanguageCodes();
    }
}

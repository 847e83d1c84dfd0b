/*
 * Contract that maps between language codes and names in both directions and lists every known
 * code.
 */
using System.Collections.Generic;

namespace CALVILIO.POS.Common.Localization
{
    public interface ILanguageNameConverter
    {
        string GetName(string languageCode);
        string GetCode(string languageName);

        IEnumerable<string> GetAllLanguagesCodes();
    }
}

/*
 * Contract that turns one file, given by name, into a sequence of LocalizableString entries.
 */
using System.Collections.Generic;

namespace CALVILIO.POS.Common.Localization
{
    public interface ILocalizationParser
    {
        IEnumerable<LocalizableString> ParseFile(string fileName);
    }
}

/*
 * Resolves languages from "*.lang" files in a "lang" folder under the application base directory,
 * parsing each with the injected parser and keeping the results in a dictionary keyed by code. The
 * built-in default language is seeded into that dictionary, so it never needs a file.
 */
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using System;
using System.IO;
using System.Linq;

namespace CALVILIO.POS.Common.Localization.Impl
{
    public class LanguageProvider : ILanguageProvider
    {
        public static readonly string LANG_FOLDER = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lang");

        private readonly AutoDictionary<string, Language> languages;

        public LanguageProvider(ILocalizationParser parser)
        {
            // The lambda builds a Language for a code by parsing its file from LANG_FOLDER.
            languages = new AutoDictionary<string, Language>(code =>
            {
                var file = Path.Combine(LANG_FOLDER, "{0}.lang".F(code));
                var strings = parser.ParseFile(file);
                return new Language(code, strings);
            })
            {
                { Language.DEFAULT.Code, Language.DEFAULT }
            };
        }

        public Language GetLanguageByCode(string code)
        {
            return languages[code];
        }

        public Language GetDefaultLanguage()
        {
            return Language.DEFAULT;
        }

        public System.Collections.Generic.IEnumerable<string> GetAvailableLanguageCodes()
        {
            // The default code is appended so it is listed even without a file, and ToArray takes
            // the directory listing at call time, e.g. "fr.lang" yields "fr".
            return Directory.GetFiles(LANG_FOLDER, "*.lang").Select(Path.GetFileNameWithoutExtension).Concat(new[] { Language.DEFAULT.Code }).ToArray();
        }
    }
}

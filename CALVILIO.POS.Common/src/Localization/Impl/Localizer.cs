/*
 * Resolves text keys to strings for the current language, falling back to the default language and
 * then to the "???" marker. The language is switched by code through the provider. When the
 * current language's code is "test", the first letter outside brace placeholders becomes 'ç', so
 * translated text is visibly marked. The indexer wraps Translate and returns the marker on any
 * exception.
 */
using System;

namespace CALVILIO.POS.Common.Localization.Impl
{
    public class Localizer : ILocalizer, IDisposable
    {
        public const string RESOURCE_NOT_FOUND = "???";


        private readonly ILanguageProvider languageProvider;
        /// <summary>
        /// Read once in the constructor and never changed, so it stays the fallback after any
        /// language switch.
        /// </summary>
        private readonly Language defaultLanguage;

        public Language CurrentLanguage { get; set; }

        public Localizer(ILanguageProvider languageProvider)
        {
            this.languageProvider = languageProvider;

            defaultLanguage = languageProvider.GetDefaultLanguage();

            CurrentLanguage = defaultLanguage;
        }

        public void SetLanguageCode(string code)
        {
            CurrentLanguage = languageProvider.GetLanguageByCode(code);
        }

        public string Translate(string key)
        {
            string translation = CurrentLanguage.Translate(key);
            // An empty result in the current language falls back to the default; an empty default
            // result stays empty, since only null becomes the marker.
            translation = (string.IsNullOrEmpty(translation)) ? defaultLanguage.Translate(key) : translation;
            translation = translation ?? RESOURCE_NOT_FOUND;

            if (CurrentLanguage.Code == "test")
            {
                return GetTestTranslation(translation);
            }

            return translation;
        }

        private static string GetTestTranslation(string translation)
        {
            bool insidePlaceholder = false;

            // Letters inside braces are skipped; e.g. "{name} x" has its 'x' at index 7 replaced,
            // giving "{name} ç".
            for (int i=0; i<translation.Length; i++)
            {
                if (Char.IsLetter(translation[i]) && !insidePlaceholder)
                {
                    return ReplaceChar(i, 'ç', translation);
                }
                if (translation[i] == '{')
                {
                    insidePlaceholder = true;
                }
                if (translation[i] == '}')
                {
                    insidePlaceholder = false;
                }
            }

            //if no valid letter found return the untranslated string
            return translation;
        }

        private static string ReplaceChar(int charIndex, char newChar, string source)
        {
            string begin = source.Substring(0, charIndex);
            // When charIndex is the last index, this is the empty string.
            string end = source.Substring(charIndex+1);

            return begin + newChar + end;
        }

        public string this[string key]
        {
            get
            {
                try
                {
                    return Translate(key);
                }
                catch
                {
                    return RESOURCE_NOT_FOUND;
                }
            }
        }

        public void Dispose()
        {
        }
    }
}

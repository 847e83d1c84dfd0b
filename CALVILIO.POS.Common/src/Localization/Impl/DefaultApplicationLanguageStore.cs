/*
 * Stores the default language code as plain text in a "lang.default" file in the language folder,
 * through the injected file system. Reading falls back to the built-in default language's code
 * when that file is absent.
 */
using CALVILIO.Common.System;
using System.IO;

namespace CALVILIO.POS.Common.Localization.Impl
{
    public class DefaultApplicationLanguageStore : IDefaultApplicationLanguageStore
    {
        private static readonly string DEFAULT_LANGUAGE_FILE_PATH = Path.Combine(LanguageProvider.LANG_FOLDER, "lang.default");

        private readonly IFileSystem fileSystem;

        public DefaultApplicationLanguageStore(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public string GetDefaultLanguageCode()
        {
            if (fileSystem.ExistsFile(DEFAULT_LANGUAGE_FILE_PATH))
            {
                // Trimming drops surrounding whitespace or a trailing newline left by manual
                // edits.
                return fileSystem.ReadAllText(DEFAULT_LANGUAGE_FILE_PATH).Trim();
            }
            return Language.DEFAULT.Code;
        }

        public void SetDefaultLanguageCode(string code)
        {
            // The code is written untrimmed, and the read side trims it.
            fileSystem.WriteAllText(DEFAULT_LANGUAGE_FILE_PATH, code);
        }
    }
}

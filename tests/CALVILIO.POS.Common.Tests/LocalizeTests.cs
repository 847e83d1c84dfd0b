/*
 * Checks that Localize.Text, once configured with a Localizer that reads lang files, gives a key's
 * value from the file. It falls back to the resource's DefaultValue when the key is absent or
 * empty, or when no language code is passed.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Localization.Impl;
using Xunit;

namespace CALVILIO.POS.Common.Tests
{
    public class LocalizeTests
    {
        [Fact]
        public void Text_gives_the_lang_file_translation_and_the_default_text_where_the_file_lacks_the_key()
        {
            Directory.CreateDirectory(LanguageProvider.LANG_FOLDER);
            // The file holds a comment line, a blank line and an empty CANCEL_BTN value, so OK_BTN
            // is the only key that the file really translates.
            File.WriteAllText(Path.Combine(LanguageProvider.LANG_FOLDER, "xx.lang"),
                "# test language\nOK_BTN=Okay\n\nCANCEL_BTN=\n");
            using (Localize.Configure(() => new Localizer(new LanguageProvider(new LocalizationParser()))))
            {
                Assert.Equal("Okay", Localize.Text("xx", Res.Common.OK_BTN));
                Assert.Equal(Res.Common.CANCEL_BTN.DefaultValue, Localize.Text("xx", Res.Common.CANCEL_BTN));
                Assert.Equal(Res.Common.BACK_BTN.DefaultValue, Localize.Text("xx", Res.Common.BACK_BTN));
                // The overload without a language code gives the default text, even though xx.lang
                // translates OK_BTN.
                Assert.Equal(Res.Common.OK_BTN.DefaultValue, Localize.Text(Res.Common.OK_BTN));
            }
        }
    }
}

/*
 * Checks that translating a dataset looks up each text by table name, row id and column name, so
 * two tables that share an id and a column still get different translations. The fake translation
 * source returns one fixed dictionary for any language code and throws on loading or saving.
 */
using System.Data;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Infrastructure.DB.Hub.Impl;
using CALVILIO.POS.Infrastructure.Localization;
using Xunit;

namespace CALVILIO.POS.Infrastructure.Tests
{
    public class DBTranslatorTests
    {
        [Fact]
        public void A_sale_center_gets_its_own_style_text_translation_not_that_of_the_sale_format_with_its_id()
        {
            var data = new DataSet();
            var table = data.Tables.Add("SaleCenter");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("StyleText", typeof(string));
            // The two keys below both use id 4 and StyleText and differ only in their table name.
            table.Rows.Add(4, "Terraza");
            var translations = new Dictionary<string, string>
            {
                { "SaleCenter/4/StyleText", "Terrace" },
                { "SaleFormat/4/StyleText", "Pint" }
            };

            new DBTranslator(new FakeTranslations(translations)).ToLanguage("en", data);

            // The cell is overwritten in place with the SaleCenter entry.
            Assert.Equal("Terrace", table.Rows[0]["StyleText"]);
        }

        private class FakeTranslations : ITranslatableStringDAO
        {
            private readonly IDictionary<string, string> translations;

            public FakeTranslations(IDictionary<string, string> translations)
            {
                this.translations = translations;
            }

            /// <summary>
            /// Load and Save throw, so the test fails if ToLanguage calls anything but
            /// GetTranslations.
            /// </summary>
            public TranslatableStringDTO Load(string key, string defaultValue) => throw new NotSupportedException();
            public void Save(string key, TranslatableStringDTO translations, Action<string> setDefaultValue) => throw new NotSupportedException();
            public IDictionary<string, string> GetTranslations(string languageCode) => translations;
        }
    }
}

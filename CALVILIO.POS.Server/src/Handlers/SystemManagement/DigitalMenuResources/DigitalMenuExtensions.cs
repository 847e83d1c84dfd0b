/*
 * Converts between the digital menu resources entity and the editing grid used by these handlers.
 * GetItems turns the entity into one row per text with one translation per language, and SetItems
 * rebuilds the entity's items from such rows. Both directions depend on each row's translations
 * being in the same order as the language list.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenuResources
{
    public static class DigitalMenuExtensions
    {
        public static DigitalMenuResourceItemForEditionDTO[] GetItems(this Domain.Catalogue.DigitalMenuResources resources, IEnumerable<string> textsToTranslate)
        {
            // Rows are sorted by text, and each row's Translations follow the order of
            // GetLanguageCodes. With codes [a, b], a text gets [Translate(text, a),
            // Translate(text, b)].
            IEnumerable<string> languageCodes = resources.GetLanguageCodes();
            return textsToTranslate
                .OrderBy(x => x)
                .Select(text => new DigitalMenuResourceItemForEditionDTO
                                    {
                                        Text = text,
                                        Translations = languageCodes.Select(langCode => resources.Translate(text, langCode)).ToArray()
                                    })
                .ToArray();
        }

        public static void SetItems(this Domain.Catalogue.DigitalMenuResources resources, LanguageDTO[] languages, DigitalMenuResourceItemForEditionDTO[] items)
        {
            // Position decides the language: translation i is paired with languages[i].Code. For
            // example, two texts with two languages yield four items.
            DigitalMenuResourceItem[] newItems = items.SelectMany(item => item.Translations.Select((translation, index) => new DigitalMenuResourceItem(languages[index].Code, item.Text, translation))).ToArray();
            resources.SetItems(newItems);
        }
    }
}

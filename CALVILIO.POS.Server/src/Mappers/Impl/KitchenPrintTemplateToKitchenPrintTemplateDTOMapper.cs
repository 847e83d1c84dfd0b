/*
 * Converts a KitchenPrintTemplate into a KitchenPrintTemplateDTO by copying its print settings and
 * adding the option lists a client can pick from. Language codes become display names through the
 * injected converter, both for the template's own language and for each code the language provider
 * reports. The width, font size and line mode options are every value of their enums.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Kitchen.Printers;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class KitchenPrintTemplateToKitchenPrintTemplateDTOMapper : IMapper<KitchenPrintTemplate, KitchenPrintTemplateDTO>
    {
        private readonly ILanguageNameConverter converter;
        private readonly ILanguageProvider languageProvider;

        public KitchenPrintTemplateToKitchenPrintTemplateDTOMapper(ILanguageNameConverter converter, ILanguageProvider languageProvider)
        {
            this.converter = converter;
            this.languageProvider = languageProvider;
        }

        public KitchenPrintTemplateDTO Map(KitchenPrintTemplate source)
        {
            // The language choices are rebuilt on each call, in the order
            // GetAvailableLanguageCodes returns them, and each one goes through the same converter
            // as the template's own Language. The selected name can then be matched against an
            // entry in this list.
            var availableLanguages = languageProvider.GetAvailableLanguageCodes().Select(x => converter.GetName(x)).ToArray();
            return new KitchenPrintTemplateDTO()
            {
                Id = source.Id,
                SortProductsByFamily = source.SortProductsByFamily,
                SplitMode = source.SplitMode,
                ShowOrderId = source.ShowOrderId,
                ShowPLUCodes = source.ShowPLUCodes,
                Language = converter.GetName(source.LanguageCode),
                AvailableLanguages = availableLanguages,
                Width = source.Width,
                AvailableWidths = Enum.GetValues<Common.Ordering.KitchenTemplateWidth>(),
                FontSize = source.FontSize,
                AvailableFontSizes = Enum.GetValues<Common.Ordering.KitchenTemplateFontSize>(),
                LineMode = source.LineMode,
                AvailableLineModes = Enum.GetValues<Common.KitchenDisplays.KitchenTemplateLineMode>(),
            };

        }
    }
}

/*
 * Builds the editing view of a KitchenPrintTemplate, which is the DTO used when a template is
 * changed. It copies every setting, including the name and the top and bottom margins. It lists
 * the choices for each option: split modes, widths, font sizes and line modes come from all values
 * of their enums, and languages come from the language provider. Language codes are shown as names
 * produced by the injected converter.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Kitchen.Printers;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class KitchenPrintTemplateToKitchenPrintTemplateForEditionDTOMapper : IMapper<KitchenPrintTemplate, KitchenPrintTemplateForEditionDTO>
    {
        private readonly ILanguageNameConverter converter;
        private readonly ILanguageProvider languageProvider;

        public KitchenPrintTemplateToKitchenPrintTemplateForEditionDTOMapper(ILanguageNameConverter converter, ILanguageProvider languageProvider)
        {
            this.converter = converter;
            this.languageProvider = languageProvider;
        }

        public KitchenPrintTemplateForEditionDTO Map(KitchenPrintTemplate source)
        {
            // Each code the provider returns is turned into a display name here. The template's
            // own LanguageCode goes through the same GetName call below, so the selected value is
            // given in the same form as the list entries.
            var availableLanguages = languageProvider.GetAvailableLanguageCodes().Select(x => converter.GetName(x)).ToArray();
            // Split modes are listed here but not in the plain template DTO. Only this editing DTO
            // offers a choice of how preparations are split.
            return new KitchenPrintTemplateForEditionDTO()
            {
                Id = source.Id,
                Name = source.Name,
                SortProductsByFamily = source.SortProductsByFamily,
                SplitMode = source.SplitMode,
                AvailableSplitModes = Enum.GetValues<KitchenTemplateSplitPreparationMode>(),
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
                TopMargin = source.TopMargin,
                BottomMargin = source.BottomMargin
            };
        }
    }
}

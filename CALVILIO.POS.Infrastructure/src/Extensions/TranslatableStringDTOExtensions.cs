/*
 * Builds a new translatable string whose default value and each translation are passed through
 * GetCopyOfText, keeping each language code.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.Extensions
{
    public static class TranslatableStringDTOExtensions
    {
        public static TranslatableStringDTO MarkAsCopy(this TranslatableStringDTO @string)
        {
            // A new DTO and new translation objects are created, so the source is not changed.
            // Empty or null texts become "".
            return new TranslatableStringDTO
                       {
                           DefaultValue = @string.DefaultValue.GetCopyOfText(),
                           Translations = @string.Translations.Select(x => new TranslationDTO
                                                                               {
                                                                                   LanguageCode = x.LanguageCode,
                                                                                   Translation = x.Translation.GetCopyOfText()
                                                                               })
                                                 .ToArray()
                       };
        }
    }
}

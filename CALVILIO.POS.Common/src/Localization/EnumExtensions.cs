/*
 * Resolves an enum value's display text in a chosen language. It uses the
 * LocalizableDescriptionAttribute resource when the member has one, and otherwise falls back to
 * the parameterless GetDescription extension.
 */
using CALVILIO.Common.Extensions;
using System;

namespace CALVILIO.POS.Common.Localization
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum value, string languageCode)
        {
            // A value that matches no single member, such as an undefined number or combined
            // flags, gives ToString text that GetMember finds nothing for, so the call falls
            // through to the fallback.
            var memInfo = value.GetType().GetMember(value.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                var descriptionAttrib = memInfo[0].GetCustomAttributes(typeof(LocalizableDescriptionAttribute), false);
                if (descriptionAttrib != null && descriptionAttrib.Length > 0)
                {
                    return Localize.TextByResName(languageCode, ((LocalizableDescriptionAttribute)descriptionAttrib[0]).ResName);
                }
            }
            return value.GetDescription();
        }
    }
}

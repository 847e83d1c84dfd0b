/*
 * Renders an enum value as its description text through the base renderer, ignoring the requested
 * format name.
 */
using System;
using System.Globalization;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.Printing
{
    public class EnumRenderer : TextRenderer
    {
        public override string ToString(object o, string formatName, CultureInfo culture)
        {
            var enumValue = (Enum)o;
            return base.ToString(enumValue.GetDescription(), "", culture);
        }
    }
}

using System;
using System.Globalization;

namespace CALVILIO.POS.Infrastructure.Printing
{
    /// <summary>
    /// Renders a date using the format name as a .NET date format string.
    /// </summary>
    public class DateRenderer : TextRenderer
    {
        #region Overrides of Renderer

        public override string ToString(object o, string formatName, CultureInfo culture)
        {
            var date = (DateTime)o;
            // The date is formatted with the given culture; throws if o is
            // not a DateTime.
            return base.ToString(date.ToString(formatName, culture), "", culture);
        }

        #endregion
    }
}

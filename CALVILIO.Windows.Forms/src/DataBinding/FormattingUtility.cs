/*
 * Default formatting function: the value's ToString result, or an empty string for null.
 */
using System;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public static class FormattingUtility
    {
        public static String Default(object obj)
        {
            return obj != null ? obj.ToString() : String.Empty;
        }
    }
}

using System;

namespace CALVILIO.Common.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Uses the default equality for T, and a null element matches a null value.
        /// </summary>
        public static bool IsIn<T>(this T value, params T[] values)
        {
            return Array.IndexOf(values, value) != -1;
        }

        /// <summary>
        /// The value as T: a cast, or for a value of another convertible type (a number the
        /// database returns as a long) a conversion.
        /// </summary>
        public static T As<T>(this object value)
        {
            return value is T || !(value is IConvertible) ? (T)value : (T)Convert.ChangeType(value, typeof(T));
        }
    }
}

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
    }
}

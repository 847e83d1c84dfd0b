using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GetLogs
{
    /// <summary>
    ///   Extension methods class.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        ///   Joins multiple strings into a one line string using the <paramref name="separator"/> str to concatenate strings.
        /// </summary>
        /// <param name="strings">The strings</param>
        /// <param name="separator">The separator to use to concatenate strings.</param>
        public static string Join(this IEnumerable<string> strings, string separator)
        {
            // Turns the sequence into an array before handing it to string.Join.
            return string.Join(separator, strings.ToArray());
        }

        /// <summary>
        ///   Gets the first custom attribute of the specified type.
        /// </summary>
        public static TAttribute GetAttribute<TAttribute>(this Assembly assembly)
            where TAttribute : System.Attribute
        {
            // Also searches inherited attributes. Returns null when the assembly has none.
            return assembly.GetCustomAttributes(typeof(TAttribute), true).Cast<TAttribute>().FirstOrDefault();
        }
    }
}

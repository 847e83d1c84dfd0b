/*
 * Converts raw control values, usually text, into values of a model property's type. Nullable<>
 * types are unwrapped to their underlying type first, empty input becomes null except for strings,
 * enums are parsed case-insensitively, and all other types go through Convert.ChangeType with the
 * current culture. Two helpers parse plain numeric text: non-negative integers, and numbers with a
 * K, M or B suffix.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Globalization;
using CALVILIO.Common.Extensions;

namespace CALVILIO.Windows.Forms.DataBinding
{
    /// <summary>
    /// Provides utility methods to convert different type of values into other values
    /// </summary>
    public static class CoercionUtility
    {
        public static object Coerce(PropertyInfo property, object rawValue)
        {
            return Coerce(GetUnderlyingType(property.PropertyType), rawValue);
        }

        /// <summary>
        /// Coerce a raw value extracted from a control and coerces it to a convenient object.
        /// </summary>
        /// <param name="propertyType"></param>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        public static object Coerce(Type propertyType, object rawValue)
        {
            Type type = GetUnderlyingType(propertyType);
            // An empty string passed for a string property stays empty, while for int or int? it
            // becomes null. With a non-nullable value type, that null reaches the model setter
            // unchanged.
            if (rawValue == null || rawValue.Equals(string.Empty))
            {
                return type == typeof (string) ? rawValue : null;
            }

            // An enum property given "red" matches a member named Red. Other text, such as "1,5"
            // for a double, is parsed with the current culture, so the decimal separator depends
            // on the user's settings.
            return type.IsEnum ? Enum.Parse(type, rawValue.ToString(), true) : Convert.ChangeType(rawValue, type, CultureInfo.CurrentCulture); ;
        }

        private static Type GetUnderlyingType(Type propertyType)
        {
            if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition().Equals(typeof (Nullable<>)))
            {
                propertyType = propertyType.GetGenericArguments()[0];
            }
            return propertyType;
        }

        /// <summary>
        /// Same unwrapping as the private overload, and also reports whether a Nullable&lt;&gt; was
        /// unwrapped: int? gives int with isNullable true, and string gives string with isNullable
        /// false.
        /// </summary>
        public static Type GetUnderlyingType(Type type, out bool isNullable)
        {
            isNullable = type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
            return isNullable ? type.GetGenericArguments()[0] : type;
        }

        /// <summary>
        /// Returns null for null or empty text, for text that int.Parse rejects (including values
        /// that overflow) and for negative numbers; zero is accepted, so "0" gives 0 and "-3" gives
        /// null.
        /// </summary>
        public static int? CoerceToPositiveInteger(string textValue)
        {
            if (string.IsNullOrEmpty(textValue)) return null;

            try
            {
                var result = int.Parse(textValue);
                if (result >= 0) return result;
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Upper-cases the text, then multiplies by 1000, 1000000 or 1000000000 for a trailing K, M
        /// or B. For example, "2.5k" becomes "2.5" times 1000, which is 2500. Text with no suffix
        /// is parsed as it is, and invalid text throws from double.Parse.
        /// </summary>
        public static double CoerceFancyNumber(string stringValue)
        {
            stringValue = stringValue.ToUpper();
            double baseValue = 1;
            
            if (stringValue.EndsWith("K"))
            {
                baseValue = 1000;
                stringValue = stringValue.TrimEnd('K');
            }
            
            if (stringValue.EndsWith("M"))
            {
                baseValue = 1000000;
                stringValue = stringValue.TrimEnd('M');
            }

            if (stringValue.EndsWith("B"))
            {
                baseValue = 1000000000;
                stringValue = stringValue.TrimEnd('B');
            }

            return double.Parse(stringValue)*baseValue;
        }
    }
}

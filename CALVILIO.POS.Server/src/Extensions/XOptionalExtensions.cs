/*
 * Extension methods that wrap plain values and nullables into XOptional or XOptionalNullable
 * results tagged with a node or attribute name, and turn an XOptionalNullable back into a C#
 * nullable.
 */
using System;

namespace CALVILIO.POS.Server.Extensions
{
    public static class XOptionalExtensions
    {
        /// <summary>
        /// Null when the field is absent or empty.
        /// </summary>
        public static T? AsNullable<T>(this XOptionalNullable<T> value) where T : struct
        {
            return value.IsPresent && value.HasValue ? value.Value : (T?)null;
        }

        /// <summary>
        /// Always builds a Found result, without checking for null or empty.
        /// </summary>
        public static XOptional<T> AsFound<T>(this T value, string nodeOrAttribute)
        {
            return XOptionalNullable<T>.Found(nodeOrAttribute, value);
        }

        /// <summary>
        /// A null nullable becomes Empty (present but without a value), unlike AsOptional below,
        /// which makes it NotFound.
        /// </summary>
        public static XOptionalNullable<T> AsFound<T>(this Nullable<T> value, string nodeOrAttribute) where T : struct
        {
            if (!value.HasValue)
                return XOptionalNullable<T>.Empty(nodeOrAttribute);

            return XOptionalNullable<T>.Found(nodeOrAttribute, value.Value);
        }

        /// <summary>
        /// A null reference becomes NotFound, and any other value becomes Found.
        /// </summary>
        public static XOptional<T> AsOptional<T>(this T value, string nodeOrAttribute) where T : class
        {
            return value != null ? value.AsFound(nodeOrAttribute) : XOptionalNullable<T>.NotFound(nodeOrAttribute);
        }

        public static XOptional<string> AsOptional(this string value, string nodeOrAttribute)
        {
            // An empty string counts as NotFound, the same as null, so "" and null give the same
            // result.
            return !string.IsNullOrEmpty(value) ? value.AsFound(nodeOrAttribute) : XOptionalNullable<string>.NotFound(nodeOrAttribute);
        }

        public static XOptional<T> AsOptional<T>(this Nullable<T> value, string nodeOrAttribute) where T : struct
        {
            return value.HasValue ? value.Value.AsFound(nodeOrAttribute) : XOptionalNullable<T>.NotFound(nodeOrAttribute);
        }
    }
}

/*
 * Lists the values of an enum type through reflection over its public static fields and maps them
 * to their descriptions with GetDescription. Both methods throw ArgumentException for a type that
 * is not an enum.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CALVILIO.Common.Extensions;

namespace CALVILIO.Common.System
{
    public static class EnumEx
    {
        public static Array GetValues(Type enumType)
        {
            if (!enumType.IsEnum)
            {
                throw new ArgumentException("enumType parameter is not a System.Enum");
            }

            // An enum's members are its public static fields; members that share a value each give
            // their own field, so that value appears more than once.
            FieldInfo[] fields = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
            Enum[] values = new Enum[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                // Static fields need no instance, hence null; the boxed value is cast to Enum.
                values[i] = (Enum)fields[i].GetValue(null);
            }

            return values;
        }

        /// <summary>
        /// Returns one description per field from GetValues, in the same order.
        /// </summary>
        public static string[] GetDescriptions<TEnum>()
        {
            Type enumType = typeof(TEnum);
            if (!enumType.IsEnum)
            {
                throw new ArgumentException("enumType parameter is not a System.Enum");
            }

            Array values = GetValues(enumType);
            List<string> descriptions = new List<string>();
            foreach (Enum value in values)
            {
                descriptions.Add(value.GetDescription());
            }
            return descriptions.ToArray();
        }
    }
}

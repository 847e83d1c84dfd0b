/*
 * Returns the text of an enum value's DescriptionAttribute, or the value's name from ToString when
 * it has none. A flags combination turns into comma-joined names that match no member, so that
 * string comes back.
 */
using System;
using System.ComponentModel;

namespace CALVILIO.Common.Extensions
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum @enum)
        {
            global::System.Reflection.MemberInfo[] memInfo = @enum.GetType().GetMember(@enum.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                object[] atts = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (atts != null && atts.Length > 0)
                {
                    return ((DescriptionAttribute)atts[0]).Description;
                }
            }
            return @enum.ToString();
        }
    }
}

/*
 * Reflection helpers: a member is available when it has no NotAvailableAttribute, and a
 * generic-definition check walks a type's base classes.
 */
using System;
using System.Reflection;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.Extensions
{
    public static class TypeExtensions
    {
        public static bool IsAvailable(this MemberInfo member)
        {
            return !member.HasAttribute<NotAvailableAttribute>();
        }

        // http://stackoverflow.com/questions/1749966/c-how-to-determine-whether-a-type-is-a-subtype-of-or-the-same-as-another-gene
        public static bool IsSubclassOfGenericTypeDefinition(this Type toCheck, Type generic)
        {
            // Walks from the type itself up through its BaseType chain, comparing each generic
            // type by its open definition. For example, List<int> checked against List<> gives
            // true. Interfaces are not on the chain, and the loop stops before object, so asking
            // about object gives false.
            while (toCheck != null && toCheck != typeof(object))
            {
                var cur = toCheck.IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
                if (generic == cur)
                {
                    return true;
                }
                toCheck = toCheck.BaseType;
            }
            return false;
        }
    }
}

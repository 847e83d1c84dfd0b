/*
 * Reflection helpers for interfaces, attributes, assignability and namespace tests. The namespace
 * tests are plain string comparisons of Type.Namespace, which is null for types outside any
 * namespace.
 */
using System;
using System.Linq;
using System.Reflection;

namespace CALVILIO.Common.Extensions
{
    public static class ReflectionExtensions
    {
        /// <summary>
        /// Takes whatever GetInterfaces lists first, so for a type with several interfaces the
        /// choice is not tied to declaration order; no interface means an
        /// InvalidOperationException.
        /// </summary>
        public static Type FirstInterface(this Type type)
        {
            Type iface = type.GetInterfaces().FirstOrDefault();

            if (iface == null)
            {                
                throw new InvalidOperationException(string.Format("El tipo {0} no implementa ningún interface", type.FullName));
            }

            return iface;
        }

        public static bool IsConcreteType(this Type type)
        {
            return !type.IsAbstract && !type.IsInterface;
        }

        /// <summary>
        /// Passing true also finds attributes inherited from base classes.
        /// </summary>
        public static bool HasAttribute<TAttribute>(this MemberInfo member) where TAttribute : Attribute
        {
            return member.GetCustomAttributes(typeof(TAttribute), true).Any();
        }

        public static TAttribute GetAttribute<TAttribute>(this MemberInfo member) where TAttribute : Attribute
        {
            return member.GetCustomAttributes(typeof(TAttribute), true).Cast<TAttribute>().FirstOrDefault();
        }

        /// <summary>
        /// Reverses IsAssignableFrom so it reads left to right:
        /// typeof(string).IsAssignableTo(typeof(object)) is true.
        /// </summary>
        public static bool IsAssignableTo(this Type type, Type otherType)
        {
            return otherType.IsAssignableFrom(type);
        }

        public static bool IsAssignableTo<TOtherType>(this Type type)
        {
            return typeof(TOtherType).IsAssignableFrom(type);
        }

        /// <summary>
        /// A text prefix test, not a namespace-segment test: "App.Data" matches both "App.Data.Sql"
        /// and "App.DataTools".
        /// </summary>
        public static bool IsUnderNamespace(this Type type, string @namespace)
        {
            return type.Namespace != null && type.Namespace.StartsWith(@namespace);
        }

        public static bool IsUnderNamespaceOf(this Type type, Type typeWithParentNamespace)
        {
            // When the other type has no namespace the prefix becomes "", which every namespaced
            // type starts with, so the result is true for them.
            return IsUnderNamespace(type, typeWithParentNamespace.Namespace ?? "");
        }

        public static bool IsUnderNamespaceOf<T>(this Type type)
        {
            return IsUnderNamespaceOf(type, typeof(T));
        }

        /// <summary>
        /// Exact match; a null namespace equals only a null argument.
        /// </summary>
        public static bool IsInNamespace(this Type type, string @namespace)
        {
            return type.Namespace == @namespace;
        }

        public static bool IsInNamespaceOf<T>(this Type type)
        {
            return IsInNamespaceOf(type, typeof(T));
        }

        public static bool IsInNamespaceOf(this Type type, Type typeWithSameNamespace)
        {
            return IsInNamespace(type, typeWithSameNamespace.Namespace);
        }

        /// <summary>
        /// Also a text test, so "Models" matches both "App.Models" and "App.ViewModels".
        /// </summary>
        public static bool NamespaceEndsWith(this Type type, string endOfNamespace)
        {
            return type.Namespace != null && type.Namespace.EndsWith(endOfNamespace);
        }
    }
}

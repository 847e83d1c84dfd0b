using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using Castle.MicroKernel.Registration;

namespace CALVILIO.POS.PosConfiguration
{
    /// <summary>
    /// Choices of the services a Classes registration of this program exposes each component under.
    /// </summary>
    internal static class Service
    {
        /// <summary>
        /// Every interface of the component whose namespace starts with one of the given ones.
        /// </summary>
        public static ServiceDescriptor.ServiceSelector IsUnderNamespace(params string[] namespaces)
        {
            return (type, baseTypes) => type.GetInterfaces().Where(x => namespaces.Any(x.IsUnderNamespace));
        }
    }

    /// <summary>
    /// Filters on the implementation types that a Classes registration of this program picks.
    /// </summary>
    internal static class Implementation
    {
        /// <summary>
        /// Types declared in the namespace of T itself, not in the namespaces under it.
        /// </summary>
        public static Predicate<Type> IsInNamespaceOf<T>()
        {
            return type => type.IsInNamespaceOf<T>();
        }
    }
}

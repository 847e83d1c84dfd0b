using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using Castle.MicroKernel.Registration;
using Castle.Windsor;

// The installers of this part and of the programs name these helpers under CALVILIO.Stack.Castle.
namespace CALVILIO.Stack.Castle
{
    /// <summary>
    /// Filters on the implementation types that a Classes registration picks.
    /// </summary>
    public static class Implementation
    {
        /// <summary>
        /// Types declared in exactly this namespace, not in the namespaces under it.
        /// </summary>
        public static Predicate<Type> IsInNamespace(string @namespace)
        {
            return type => type.IsInNamespace(@namespace);
        }
    }

    /// <summary>
    /// Choices of the services a Classes registration exposes each component under.
    /// </summary>
    public static class Service
    {
        /// <summary>
        /// Every interface of the component whose namespace starts with the given one.
        /// </summary>
        public static ServiceDescriptor.ServiceSelector IsUnderNamespace(string @namespace)
        {
            return (type, baseTypes) => type.GetInterfaces().Where(x => x.IsUnderNamespace(@namespace));
        }

        /// <summary>
        /// The interface that .NET lists first for the type (Windsor's FirstInterface): the base
        /// class's first one, else the first of its own that no other of its own extends. Mono
        /// lists an interface's bases before it, so FirstInterface would pick IRepository&lt;T&gt;
        /// instead of the repository's own interface there.
        /// </summary>
        public static IEnumerable<Type> FirstInterface(Type type, Type[] baseTypes)
        {
            if (type.BaseType != null && type.BaseType.GetInterfaces().Length > 0)
                return FirstInterface(type.BaseType, baseTypes);

            var own = type.GetInterfaces();
            return own.Where(i => !own.Any(o => o != i && i.IsAssignableFrom(o))).Take(1);
        }
    }

    public static class WindsorContainerRegistrationExtensions
    {
        /// <summary>
        /// Registers TImplementation as a component for TService, with Windsor's default lifestyle.
        /// </summary>
        public static IWindsorContainer Register<TService, TImplementation>(this IWindsorContainer container)
            where TService : class
            where TImplementation : TService
        {
            return container.Register(Component.For<TService>().ImplementedBy<TImplementation>());
        }
    }
}

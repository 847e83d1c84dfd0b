/*
 * Keeps one Windsor container in a static field and resolves services from it for the whole
 * process. Init must run before any Resolve, or Resolve throws InvalidOperationException. A later
 * Init replaces the container.
 */
using System;
using Castle.Windsor;

namespace CALVILIO.Stack.Castle
{
    /// <summary>
    /// Process-wide access to the container handed to Init.
    /// </summary>
    public static class IoC
    {
        private static IWindsorContainer container;

        public static void Init(IWindsorContainer windsorContainer)
        {
            // A null container is rejected, so once Init has succeeded the field never returns to
            // null.
            container = windsorContainer ?? throw new ArgumentNullException(nameof(windsorContainer));
        }

        public static T Resolve<T>()
        {
            return Container.Resolve<T>();
        }

        public static object Resolve(Type service)
        {
            return Container.Resolve(service);
        }

        private static IWindsorContainer Container
        {
            get
            {
                if (container == null)
                {
                    throw new InvalidOperationException("El contenedor no se ha inicializado: llame antes a IoC.Init");
                }
                return container;
            }
        }
    }
}

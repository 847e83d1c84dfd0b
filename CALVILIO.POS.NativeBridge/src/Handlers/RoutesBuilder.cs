/*
 * Finds handlers by reflection, maps each to a URL path derived from its full type name, and
 * creates handler instances through the Castle kernel. UIHandlerAttribute is the marker read both
 * here and by BridgeHttpHandler: marked handlers are also constructed on the UI thread.
 */
namespace CALVILIO.POS.NativeBridge.Handlers
{
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Infrastructure.Extensions;
    using CALVILIO.POS.Infrastructure.Http;
    using CALVILIO.POS.Infrastructure.System;
    using System;
    using System.Linq;

    public static class RoutesBuilder
    {
        public static void Build(RouteTable routes)
        {
            // Only non-abstract types whose direct base is a closed BridgeHttpHandler<,> qualify,
            // and only from BridgeServer's assembly; a class deriving from another handler is not
            // routed.
            var handlerTypes = typeof(BridgeServer).Assembly.GetTypes().Where(x => !x.IsAbstract
                                                                                   && x.BaseType?.IsGenericType == true
                                                                                   && x.BaseType.GetGenericTypeDefinition() ==
                                                                                   typeof(BridgeHttpHandler<,>)).ToArray();
            foreach (var handlerType in handlerTypes)
            {
                string path = GetPath(handlerType);
                routes.Add(path, handlerType);
            }
        }

        /// <summary>
        /// E.g. "….Handlers.Scale.CurrentWeightHandler" loses the namespace to give
        /// ".Scale.CurrentWeightHandler", then "/Scale/CurrentWeightHandler", then
        /// "/Scale/CurrentWeight", before ToKebabCase; every "Handler" in the name is removed, not
        /// only the suffix.
        /// </summary>
        private static string GetPath(Type handlerType) => handlerType.FullName?.Replace(typeof(RoutesBuilder).Namespace ?? "", "").Replace(".", "/").Replace("Handler", "").ToKebabCase() ?? "";
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class UIHandlerAttribute : Attribute
    {
        public bool RequiresUiThread { get; }

        /// <summary>
        /// The argument becomes RequiresUiThread.
        /// </summary>
        public UIHandlerAttribute(bool includeEntityHeader)
            => RequiresUiThread = includeEntityHeader;
    }

    public class UIThreadAwareHttpHandlerFactory : IHttpHandlerFactory
    {
        private readonly Castle.MicroKernel.IKernel kernel;

        public UIThreadAwareHttpHandlerFactory(Castle.MicroKernel.IKernel kernel) => this.kernel = kernel;

        public IHttpHandler Create(Type handlerType, string webRoot)
        {
            IHttpHandler? handler = null;
            // UI handlers are resolved on the UI thread, so their constructors and dependencies
            // are created there too.
            if (handlerType.GetAttribute<UIHandlerAttribute>()?.RequiresUiThread == true)
            {
                UIThreadChecker.Invoke(() => handler = Create());
            }
            else
            {
                handler = Create();
            }

            // The null-forgiving return relies on Invoke having run the delegate before it
            // returns.
            return handler!;

            // webRoot is passed by name, so it reaches a constructor parameter called webRoot.
            IHttpHandler Create() => (IHttpHandler)kernel.Resolve(handlerType, new Castle.MicroKernel.Arguments { ["webRoot"] = webRoot });
        }

        public void Destroy(IHttpHandler handler)
            => kernel.ReleaseComponent(handler);
    }
}

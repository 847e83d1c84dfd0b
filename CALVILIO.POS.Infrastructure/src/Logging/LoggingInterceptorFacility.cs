/*
 * Castle Windsor facility that attaches LoggingInterceptor to components registered after it. Init
 * registers the interceptor and subscribes to ComponentRegistered. For each later component,
 * unless one of its services is assignable to AbstractMessage, the handler adds the interceptor
 * once and installs a proxy hook. The hook limits interception to the public instance methods of
 * the component's registered services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.Core;
using Castle.DynamicProxy;
using Castle.MicroKernel;
using Castle.MicroKernel.Facilities;
using Castle.MicroKernel.Proxy;
using Castle.MicroKernel.Registration;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Infrastructure.Logging;

public class LoggingInterceptorFacility : AbstractFacility
{
    private class OnlyRegisteredServiceGenerationHook : IProxyGenerationHook
    {
        private readonly MethodInfo[] methodsToProxy;

        public OnlyRegisteredServiceGenerationHook(IEnumerable<Type> services) =>
            methodsToProxy = services.SelectMany(service => service.GetMethods(BindingFlags.Instance | BindingFlags.Public)).ToArray();

        /// <summary>
        /// A method is intercepted only if its MethodInfo equals one gathered from the service
        /// types; other methods of the proxied type go straight to the target.
        /// </summary>
        public bool ShouldInterceptMethod(Type type, MethodInfo methodInfo) => Array.IndexOf(methodsToProxy, methodInfo) != -1;

        public void NonProxyableMemberNotification(Type type, MemberInfo memberInfo)
        {
        }

        public void MethodsInspected()
        {
        }
    }

    protected override void Init()
    {
        Kernel.Register(Component.For<LoggingInterceptor>().Named("Interceptor.LoggingInterceptor"));
        Kernel.ComponentRegistered += OnComponentRegistered;
    }

    private void OnComponentRegistered(string key, IHandler handler)
    {
        if (handler.ComponentModel.Services.Any(x => CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<AbstractMessage>(x)))
        {
            return;
        }

        // Passing true creates the options when the model has none yet; writing them back under
        // ProxyOptionsKey keeps the hook on the model.
        ProxyOptions proxyOptions = ProxyOptionsUtil.ObtainProxyOptions(handler.ComponentModel, true);
        handler.ComponentModel.Interceptors.AddIfNotInCollection(new InterceptorReference(typeof(LoggingInterceptor)));
        proxyOptions.Hook = new InstanceReference<IProxyGenerationHook>(new OnlyRegisteredServiceGenerationHook(handler.ComponentModel.Services));
        handler.ComponentModel.ExtendedProperties[ProxyConstants.ProxyOptionsKey] = proxyOptions;
    }
}

/*
 * Registers shared UI and infrastructure services: message boxes, error display, the system
 * environment, session storage, the HTTP handler factory and HTTP server permission setup.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.Security;
using CALVILIO.POS.Infrastructure.Security.Impl;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.NativeBridge.Controls;
using CALVILIO.POS.NativeBridge.Handlers;
using CALVILIO.Stack.Castle;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.NativeBridge.CastleInstallers
{
    public class ServicesInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // MessageBoxProvider needs an ILog from the container in order to be constructed.
            container.Register<IMessageBoxProvider, MessageBoxProvider>();
            // PosErrorProvider takes an IMessageBoxProvider in its constructor, so the container
            // supplies the MessageBoxProvider registered just above.
            container.Register<IErrorProvider, PosErrorProvider>();
            container.Register<ISystemEnvironment, SystemEnvironment>();
            container.Register<ISessionStore, SessionStore>();
            container.Register<IHttpHandlerFactory, UIThreadAwareHttpHandlerFactory>();
            container.Register<IHttpServerPermissionConfigurator, HttpServerPermissionConfigurator>();
        }
    }
}

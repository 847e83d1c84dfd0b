/*
 * Builds the application's Windsor container. The container is first handed to the Stack IoC
 * holder, then every installer runs inside an optimized-resolution scope, and finally a handler
 * selector keyed on the stored installation type is attached to the kernel. The settings and
 * hibernate persisters are registered only when their file paths were passed on the command line.
 */
using Castle.Core;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.POS.ApplicationCore.CastleInstallers;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.ApplicationCore.Services.Impl;
using CALVILIO.POS.Infrastructure.CastleHandlerSelectors;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.Services;
using CALVILIO.POS.ServerCfgApplication.Services.Impl;
using CALVILIO.Stack.Castle;
using ContainerManager = CALVILIO.Stack.Castle.IoC;

namespace CALVILIO.POS.ServerCfgApplication.IoC
{
    public class ContainerConfigurator
    {
        public void ConfigureContainer(CommandLineArgs args)
        {
            IWindsorContainer container = new WindsorContainer();
            ContainerManager.Init(container);

            // All registrations below happen inside the scope returned by
            // OptimizeDependencyResolution. That scope ends before the settings are loaded and the
            // selector is added.
            using (container
                .Kernel
                .OptimizeDependencyResolution())
            {
                container.Install(new LogInstaller());

                // Both paths come from the command line. When a path is empty, no persister for
                // that settings type is registered here.
                if (!string.IsNullOrEmpty(args.SettingsFile))
                {
                    container.RegisterDefault<IObjectPersister<ServerSettings>>(new ServerSettingsStore(args.SettingsFile));
                }
                if (!string.IsNullOrEmpty(args.HibernateFile))
                {
                    container.RegisterDefault<IObjectPersister<HibernateSettings>>(new HibernateSettingsStore(args.HibernateFile));
                }

                container.RegisterDefault<IMessageFactory, ServerMessageFactory>();
                container.RegisterDefault<ILocalServerProxy, LocalServerProxy>();
                container.Install(new ServerCfgInstaller());
                container.Install(new LicensingInstaller());
                container.Install(new InfrastructureInstaller());
                container.Install(new CALVILIOCommonInstaller());
                container.Install(new CALVILIOWindowsInstaller());
                container.Install(new CoreServicesInstaller());
                container.Install(new CoreUIInstaller());
                container.Install(new ServerServicesInstaller());
                container.Install(new MappersInstaller());
                container.Install(new LocalizationInstaller());
                container.Install(new ScaleSystemInstaller());
            }

            // Loaded directly from args.SettingsFile rather than through the container, after all
            // installers have run. The selector added next makes the kernel choose among
            // registered components by this InstallationType when resolving.
            ServerSettings settings = new ServerSettingsStore(args.SettingsFile).Load();
            container.Kernel.AddHandlerSelector(new ComponentByInstallationTypeHandlerSelector {InstallationType = settings.InstallationType});
        }
    }
}

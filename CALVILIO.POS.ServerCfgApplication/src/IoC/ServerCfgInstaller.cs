/*
 * Registers the configuration tool's own components with Windsor. It makes a fixed set of explicit
 * registrations, then reflects over the assembly that defines ICommand to pick up commands, data
 * loaders and interface implementations.
 */
using System.Linq;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.ApplicationCore.Backup;
using CALVILIO.POS.ApplicationCore.Services.Impl;
using CALVILIO.POS.Bus.Licensing.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.OnlineReservations.Impl;
using CALVILIO.POS.Persistence.Services.Impl;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.ServerCfgApplication.Commands;
using CALVILIO.POS.ServerCfgApplication.DataLoaders;

namespace CALVILIO.POS.ServerCfgApplication.IoC
{
    public class ServerCfgInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<HibernateSettings>());
            container.Register(Component.For<IImageDAO>().ImplementedBy<NHImageDAO>());
            container.Register(Component.For<GetLicenseContainerRequest>());
            container.Register(Component.For<GetEnabledModulesRequest>());
            container.Register(Component.For<SevenRoomsAPI>());
            container.Register(Component.For<IRestoreHubClientBackupView>().ImplementedBy<RestoreHubClientBackupView>());
            // The licensing facade takes the licensing part's activation service, which
            // ApplicationCore's LicenseActivationService implements beside its own interface (the
            // core installer registers it under its first interface only).
            container.Register(Component.For<CALVILIO.POS.Licensing.ILicenseActivationService>().ImplementedBy<LicenseActivationService>().Named("LicensingActivationService"));

            // Only types from ICommand's assembly are scanned, and all three passes below reuse
            // this array.
            var types = typeof (ICommand).Assembly.GetTypes();

            // Concrete commands, and in the next pass concrete data loaders, are registered as
            // their own type, so they are resolved by class.
            types.Where(type => type.IsConcreteType() && ReflectionExtensions.IsAssignableTo<ICommand>(type))
                 .Each(type => container.Register(Component.For(type)));

            types.Where(type => type.IsConcreteType() && ReflectionExtensions.IsAssignableTo<IDataLoader>(type))
                .Each(type => container.Register(Component.For(type)));

            // Pairs every interface in the assembly with every type in it and keeps the concrete
            // implementers. Each pair is registered under the name "{service}_{implementation}",
            // so several implementations of one interface get distinct names. For example, an
            // interface with two concrete implementers yields two registrations. A command that
            // implements an interface from this assembly is registered both here and by the pass
            // above.
            types.Where(service => service.IsInterface)
                .SelectMany(service => types, (service, component) => new { service, component })
                .Where(a => a.component.IsConcreteType() && ReflectionExtensions.IsAssignableTo(a.component, a.service))
                .Select(a => new { a.service, implementation = a.component })
                .Each(reg => container.Register(Component.For(reg.service).ImplementedBy(reg.implementation).Named("{0}_{1}".FormatWith(reg.service, reg.implementation))));

        }
    }
}

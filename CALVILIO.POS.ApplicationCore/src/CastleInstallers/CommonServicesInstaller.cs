/*
 * Registers with Windsor the classes in the assembly that holds Localizer whose namespace ends in
 * ".Impl", each under its first interface.
 */
using CALVILIO.Stack.Castle;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.POS.Common.Localization.Impl;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers {
    public class CommonServicesInstaller : IWindsorInstaller {
        public void Install(IWindsorContainer container, IConfigurationStore store) {
            // Localizer serves only to locate the assembly; classes outside ".Impl" namespaces are
            // left unregistered.
            container.Register(
                Classes.FromAssemblyContaining<Localizer>()
                    .Where(t => t.NamespaceEndsWith(".Impl"))
                    .WithService.Select(Service.FirstInterface));
        }
    }
}

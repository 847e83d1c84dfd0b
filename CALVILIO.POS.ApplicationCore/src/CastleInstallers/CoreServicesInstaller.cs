/*
 * Registers with Windsor the classes in the assembly that holds MessageFactory whose namespace
 * ends in ".Impl", each resolvable through its first implemented interface.
 */
using CALVILIO.POS.ApplicationCore.Services.Impl;
using CALVILIO.Stack.Castle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.MicroKernel.SubSystems.Configuration;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers {
    public class CoreServicesInstaller : IWindsorInstaller {
        public void Install(IWindsorContainer container, IConfigurationStore store) {
            // MessageFactory serves only to locate the assembly.
            container.Register(Classes.FromAssemblyContaining<MessageFactory>()
                .Where(t => t.NamespaceEndsWith(".Impl"))
                .WithService.Select(Service.FirstInterface));
        }
    }
}

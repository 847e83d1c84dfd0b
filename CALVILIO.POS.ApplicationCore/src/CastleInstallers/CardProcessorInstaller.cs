/*
 * Registers with Windsor every class from the CALVILIO.POS.Infrastructure assembly whose namespace
 * is CALVILIO.POS.Infrastructure.CardProcessor or nested under it, each exposed as its first
 * interface.
 */
using CALVILIO.Stack.Castle;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers {
    public class CardProcessorInstaller : IWindsorInstaller {
        public void Install(IWindsorContainer container, IConfigurationStore store) {
            container.Register(
                Classes.FromAssemblyNamed("CALVILIO.POS.Infrastructure")
                    .InNamespace("CALVILIO.POS.Infrastructure.CardProcessor", true)
                    .WithService.Select(Service.FirstInterface));
        }
    }
}

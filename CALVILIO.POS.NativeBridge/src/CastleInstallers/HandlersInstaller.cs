/*
 * Registers every non-abstract class whose direct base type is a constructed BridgeHttpHandler<,>.
 * Each is registered as itself with transient lifestyle, so every resolve yields a new handler
 * instance.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.NativeBridge.Handlers;

namespace CALVILIO.POS.NativeBridge.CastleInstallers
{
    public class HandlersInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Classes.
                    FromAssemblyContaining(typeof(BridgeHttpHandler<,>)).
                    Where(
                        x =>
                        !x.IsAbstract &&
                        x.BaseType.IsGenericType &&
                        x.BaseType.GetGenericTypeDefinition() == typeof(BridgeHttpHandler<,>)
                    ).WithService.Self().LifestyleTransient());   
        }
    }
}

using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace CALVILIO.POS.NativeBridge.CastleInstallers
{
    /// <summary>
    /// The short form the installers register a service with: one implementation, under the
    /// container's default lifestyle and name.
    /// </summary>
    public static class ContainerRegistrationExtensions
    {
        public static void Register<TService, TImplementation>(this IWindsorContainer container)
            where TService : class
            where TImplementation : TService
        {
            container.Register(Component.For<TService>().ImplementedBy<TImplementation>());
        }
    }
}

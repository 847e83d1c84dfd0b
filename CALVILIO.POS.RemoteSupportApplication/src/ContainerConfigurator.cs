/*
 * Creates a Windsor container, runs a fixed sequence of installers against it inside an
 * optimized-resolution scope, and then publishes the container through IoC so later code can
 * resolve services from it globally.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using CALVILIO.POS.ApplicationCore.CastleInstallers;
using CALVILIO.Stack.Castle;

namespace CALVILIO.POS.RemoteSupportApplication
{
    public class ContainerConfigurator
    {
        public void Configure()
        {
            IWindsorContainer windsorContainer = new WindsorContainer();

            // The returned scope is disposed only after every installer has run, so the
            // optimization covers all registrations.
            using (((DefaultKernel)windsorContainer.Kernel).OptimizeDependencyResolution())
            {
                windsorContainer.Install(new LogInstaller());
                windsorContainer.Install(new CoreUIInstaller());
                windsorContainer.Install(new CoreServicesInstaller());
                windsorContainer.Install(new CALVILIOCommonInstaller());
                windsorContainer.Install(new CALVILIOWindowsInstaller());
                windsorContainer.Install(new LicensingInstaller());
                windsorContainer.Install(new InfrastructureInstaller());
                windsorContainer.Install(new LocalizationInstaller());
            }

            // Must run after installation, because Program resolves the presenter through IoC
            // immediately after Configure returns.
            IoC.Init(windsorContainer);
        }
    }
}

/*
 * Builds the Windsor container for the bridge. While dependency resolution is optimized, it
 * applies an optional XML configuration file and then a fixed list of installers. Next, two
 * handler selectors are registered both as component instances and as kernel handler selectors,
 * and BridgeServer is registered last. Because the same selector objects are shared, the values
 * EnvironmentChecker sets on the resolved instances are the ones the kernel uses.
 */
using System.Windows.Forms;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using CALVILIO.POS.ApplicationCore.CastleInstallers;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.NativeBridge.CastleHandlerSelectors;
using CALVILIO.POS.NativeBridge.CastleInstallers;
using CALVILIO.Stack.Castle;
using CardProcessorInstaller = CALVILIO.POS.NativeBridge.CastleInstallers.CardProcessorInstaller;
using HandlersInstaller = CALVILIO.POS.NativeBridge.CastleInstallers.HandlersInstaller;

namespace CALVILIO.POS.NativeBridge
{
    public class NativeBridgeContainerConfigurator
    {
        private const string OPTIONAL_CONFIGURATION_FILE = "nativebridge.castle.xml";

        public IWindsorContainer SetupContainer()
        {
            IWindsorContainer container = new WindsorContainer();

            // The optimization scope is disposed at the end of the using block, after every
            // installer has run.
            using (((DefaultKernel)container.Kernel).OptimizeDependencyResolution())
            {
                // Applied before the installers, and the file may be absent.
                container.InstallOptionalConfigurationFrom(OPTIONAL_CONFIGURATION_FILE);
                container.Install(new LogInstaller());
                container.Install(new CALVILIOCommonInstaller());
                container.Install(new LocalizationInstaller());
                container.Install(new HandlersInstaller());
                container.Install(new ServicesInstaller());
                container.Install(new CardProcessorInstaller());
                container.Install(new CashControlInstaller());
                container.Install(new CustomerDisplayInstaller());
                container.Install(new FingerprintInstaller());
                container.Install(new ScaleInstaller());
            }
            
            var cashControlHandlerSelector = new CashControlHandlerSelector();
            var cardProcessorHandlerSelector = new CardProcessorHandlerSelector();
            
            container.Register(Component.For<CashControlHandlerSelector>().Instance(cashControlHandlerSelector));
            container.Register(Component.For<CardProcessorHandlerSelector>().Instance(cardProcessorHandlerSelector));

            container.Kernel.AddHandlerSelector(cashControlHandlerSelector);
            container.Kernel.AddHandlerSelector(cardProcessorHandlerSelector);

            // BridgeServer is named as both service and implementation. Program still constructs
            // its BridgeServer directly rather than resolving it.
            container.RegisterDefault<BridgeServer, BridgeServer>();
            
            return container;
        }
    }
}

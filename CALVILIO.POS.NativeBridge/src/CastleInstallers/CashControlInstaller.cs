/*
 * Registers the cash control views and presenters, every ICashControl implementation, the settings
 * store, the action registry, and two ICashControlService implementations. Several components
 * share the ICashControl and ICashControlService services, so CashControlHandlerSelector picks
 * between them using its UseCashControl and CashControlType settings.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services.Impl;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;
using CALVILIO.Stack.Castle;

namespace CALVILIO.POS.NativeBridge.CastleInstallers
{
    public class CashControlInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Classes.FromAssemblyContaining<ICashControlTransactionPresenter>().
                    Where(
                        t =>
                        (t.Name.EndsWith("View") || t.Name.EndsWith("Presenter")) &&
                        t.IsUnderNamespaceOf<ICashControlTransactionPresenter>()).WithService.Select(
                            Service.IsInNamespaceOf<ICashControlTransactionPresenter>()));

            // CashControl implementations
            container.Register(Classes.FromAssemblyContaining<ICashControl>().
                                   BasedOn<ICashControl>().WithService.Base());

            container.Register<ICashControlSettingsStore, CashControlSettingsStore>();

            container.Register(Component.For<ICashControlActionRegistry>().ImplementedBy<CashControlActionRegistry>());

            // The real and Null services are both registered under the same interface. The
            // selector returns the Null one when cash control is off and the first non-Null one
            // otherwise.
            container.Register<ICashControlService, CashControlService>();
            container.Register<ICashControlService, NullCashControlService>();
        }
    }
}

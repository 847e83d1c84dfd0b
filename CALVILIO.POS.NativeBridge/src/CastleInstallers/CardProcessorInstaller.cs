/*
 * Registers the card processor views and presenters from this assembly, every IPinpad
 * implementation found beside the IPinpad interface, and the settings store and message factory.
 * Several pinpads share the IPinpad service, so CardProcessorHandlerSelector decides which one a
 * resolve returns.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.CardProcessor;
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.NativeBridge.Handlers.CardProcessor.UI;
using CALVILIO.Stack.Castle;

namespace CALVILIO.POS.NativeBridge.CastleInstallers
{
    public class CardProcessorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Only classes named ...View or ...Presenter under the presenter interface's namespace
            // are taken. Each is exposed through the services that Service.IsInNamespaceOf selects
            // from that namespace.
            container.Register(
                Classes.FromThisAssembly().
                    Where(t => (t.Name.EndsWith("View") || t.Name.EndsWith("Presenter")) && t.IsUnderNamespaceOf<ICardProcessorTransactionPresenter>()).
                    WithService.Select(Service.IsInNamespaceOf<ICardProcessorTransactionPresenter>()));

            //Pinpads
            container.Register(Classes.FromAssemblyContaining<IPinpad>().
                                   BasedOn<IPinpad>().WithService.Base());

            container.Register<ICardProcessorSettingsStore, CardProcessorSettingsStore>();
            container.Register<IAdyenMessageFactory, AdyenMessageFactory>();
        }
    }
}

/*
 * Builds the Castle Windsor container for the wizard and publishes it through IoC, which the
 * start-up code then resolves from. The optional XML file goes in first, then the shared
 * installers, individual services, the database creator services, the UI pages and presenters, and
 * finally the wizard controller, workflow and view. The page scan takes this assembly's types
 * named ...Page or ...Presenter, skips those declared directly in UI.Pages, and exposes each one
 * through its interfaces from namespaces beneath UI.Pages.
 */
namespace CALVILIO.POS.Wizard
{
    using ApplicationCore.Common;
    using ApplicationCore.CastleInstallers;
    using Castle.MicroKernel;
    using Castle.MicroKernel.Registration;
    using Castle.MicroKernel.Resolvers.SpecializedResolvers;
    using Castle.Windsor;
    using CALVILIO.Common.Extensions;
    using Common.Localization;
    using Domain.Factories;
    using Domain.Factories.Impl;
    using Domain.Repositories;
    using Infrastructure.Configuration;
    using Infrastructure.Extensions;
    using Persistence.Repositories;
    using ServerCfgApplication.DataLoaders;
    using ServerCfgApplication.Services;
    using ServerCfgApplication.Services.Impl;
    using Services;
    using Services.Impl;
    using Stack.Castle;
    using System.Linq;
    using System.Windows.Forms;
    using UI;
    using UI.Pages;
    using UI.WorkFlow;
    using ViewModel;

    public class ContainerConfigurator
    {
        private const string OPTIONAL_CONFIGURATION_FILE = "wizard.castle.xml";

        /// <summary>
        /// Creates a fresh container on every call and keeps no reference of its own; the overload
        /// below hands it to IoC.
        /// </summary>
        public void Configure()
        {
            var container = new WindsorContainer();
            this.Configure(container);
        }

        public void Configure(IWindsorContainer container)
        {
            // Comes before every registration, so IoC holds this container even while it is still
            // being filled.
            IoC.Init(container);

            // Installed ahead of every registration below; Windsor resolves a service to the first
            // component registered for it unless another is marked default, so entries here can
            // take the place of the code registrations.
            container.InstallOptionalConfigurationFrom(OPTIONAL_CONFIGURATION_FILE);

            // Defers Windsor's handler-state updates until the using block disposes, instead of
            // recalculating them after every registration; the cast requires the kernel to be a
            // DefaultKernel and throws otherwise.
            using (((DefaultKernel)container.Kernel).OptimizeDependencyResolution())
            {
                container.Install(new LogInstaller());

                // Lets constructors take an array of a service and receive every registered
                // implementation of it, instead of failing to resolve the array type.
                container.Kernel.Resolver.AddSubResolver(new ArrayResolver(container.Kernel));

                container.RegisterDefault<IDocumentPrintDataFactory, DocumentPrintDataFactory>();
                container.RegisterDefault<IWorkplaceRepository, NHWorkplaceRepository>();

                container.Install(new CALVILIOCommonInstaller());
                container.Install(new DomainServicesInstaller());
                container.Install(new PersistenceInstaller());
                container.Install(new LicensingInstaller());
                container.Install(new InfrastructureInstaller());
                container.Install(new CALVILIOWindowsInstaller());
                container.Install(new CoreServicesInstaller());
                container.Install(new CoreUIInstaller());
                container.Install(new MappersInstaller());
                container.Install(new ServerServicesInstaller());
                container.Install(new LocalizationInstaller());
                container.Install(new CardProcessorInstaller());
                container.Install(new ScaleSystemInstaller());

                container.Register(
                    Component.For<IImageIdProvider>().ImplementedBy<ImageIdProvider>());
                container.Register(
                    Component.For<RestaurantDataLoader>());
                container.Register(
                    Component.For<RetailDataLoader>());
                container.Register(
                    Component.For<DefaultDataLoader>());
                container.Register(
                    Component.For<IDefaultVatProvider>().ImplementedBy<DefaultVatProvider>());

                // Servicios para el wizard
                container.Register(Component.For<DemoWizardDBCreator>());
                container.Register(Component.For<CustomWizardDBCreator>());
                // Registers every type in a namespace ending in ".Impl" from the assembly holding
                // IWizardDBCreatorFactory, exposed only through its interfaces under
                // CALVILIO.POS.Wizard.
                container.Register
                    (Classes.FromAssemblyContaining<IWizardDBCreatorFactory>().Where(t => t.NamespaceEndsWith(".Impl")).WithService.Select(Service.IsUnderNamespace("CALVILIO.POS.Wizard")));

                // Pages en UI
                container.Register
                    (Classes.FromAssemblyContaining<ContainerConfigurator>().Where(t => t.Name.EndsWith("Page") || t.Name.EndsWith("Presenter")).
                    Unless(t => t.Namespace == "CALVILIO.POS.Wizard.UI.Pages").WithService.Select((type, basedOn) => type.GetInterfaces().Where(x => x.IsUnderNamespace("CALVILIO.POS.Wizard.UI.Pages") && x.Namespace != "CALVILIO.POS.Wizard.UI.Pages"))
                    );

                // Registered explicitly because their names end in neither Page nor Presenter, so
                // the scan above does not pick them up.
                container.Register(Component.For<IWizardController>().ImplementedBy<WizardController>());
                container.Register(Component.For<IWorkFlow<IWizardPagePresenter, WizardState>>().ImplementedBy<WizardWorkFlow>());
                container.Register(Component.For<IWizardView>().ImplementedBy<WizardView>());
            }

        }
    }
}

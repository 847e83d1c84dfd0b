/*
 * Builds the server's Windsor container. RegisterComponents runs every installer inside one
 * dependency-resolution optimization scope. It then adds handler selectors that choose among
 * registered implementations by the saved scale type and installation type, and routes
 * DomainEvents through the container. The remaining public methods need the finished container:
 * two register further selectors, and two open a unit of work and transaction, so IoC calls them
 * only after the unit of work has been configured.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using Castle.Windsor;
using CALVILIO.POS.ApplicationCore.CastleInstallers;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.ApplicationCore.Services.Impl;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Infrastructure.CastleHandlerSelectors;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Services.Impl;
using log4net;
using CALVILIO.Stack.Castle;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server
{
	public class ContainerConfigurator
	{   
		/// <summary>
		/// Name of an XML configuration file that is applied before any of the code installers
		/// below.
		/// </summary>
		private const string OPTIONAL_CONFIGURATION_FILE = "server.castle.xml";

		public void RegisterComponents(IWindsorContainer container, CommandLineArgs args)
		{
			using (((DefaultKernel)container.Kernel).OptimizeDependencyResolution())
			{
				container.InstallOptionalConfigurationFrom(OPTIONAL_CONFIGURATION_FILE);
				container.Install(new LogInstaller());

				// From here on, array dependencies are filled with every registered
				// implementation. The collection resolver further down is added only after all
				// installers have run, and its false argument means it does not satisfy a
				// collection dependency that has no registered implementation.
				container.Kernel.Resolver.AddSubResolver(new ArrayResolver(container.Kernel));
				container.RegisterDefault<IMessageFactory, ServerMessageFactory>();
				container.RegisterDefault<IRemoteHubProxy, RemoteHubProxy>();

				//License
				container.Install(new CALVILIOCommonInstaller());
				container.Install(new LicensingInstaller());

				//Nano pos
				container.Install(new InfrastructureInstaller());
				container.Install(new PersistenceInstaller());
				container.Install(new DomainServicesInstaller());
				container.Install(new HandlersInstaller());
				container.Install(new ServerServicesInstaller());
				container.Register(Component.For<IWorkplaceLicenseChecker>().ImplementedBy<WorkplaceLicenseChecker>());
				container.Install(new HubServicesInstaller());
				container.Install(new MappersInstaller());
				container.Install(new HttpServerInstaller());
				container.Install(new DomainEventsListenerInstaller());
				container.Install(new LocalizationInstaller());
				container.Install(new IntegrationServicesInstaller());
				container.Install(new SmartMenuServicesInstaller());
				container.Install(new TicketBAIServicesInstaller());
				container.Install(new CoreServicesInstaller());
				container.Install(new CardProcessorInstaller());
				container.Install(new DimpInstaller());
				container.Install(new ScaleSystemInstaller());
				container.Install(new VerifactuServicesInstaller());
				// Resolves the ServerSettings persister from the container, so it has to come
				// after the registrations above.
				AddScaleSystemHandlerSelector(container);

				container.Kernel.Resolver.AddSubResolver(new CollectionResolver(container.Kernel, false));

				AddComponentByInstallationTypeSelector(container, args);

				// Set last, so every registration exists before domain events are dispatched
				// through the container; the dispatcher gets Telemetry.Null rather than a resolved
				// telemetry service.
				DomainEvents.Dispatcher = new ContainerDomainEventDispatcher(container, LogManager.GetLogger(typeof(ContainerDomainEventDispatcher)), Telemetry.Null);
			}
		}

		private void AddScaleSystemHandlerSelector(IWindsorContainer container)
		{
			// The scale type is captured once here; a later change to the saved settings is not
			// seen by this code.
			var scaleType =
				container.Resolve<IObjectPersister<ServerSettings>>()
				         .Load()
				         .ScaleType;

			container.Register(
				Component.For<ScaleSystemHandlerSelector>());

			// The component has Windsor's default singleton lifestyle, so both Resolve calls
			// return the same instance and the selector added to the kernel is the one whose
			// ScaleType was set.
			container.Resolve<ScaleSystemHandlerSelector>().ScaleType = scaleType;
			container.Kernel.AddHandlerSelector(container.Resolve<ScaleSystemHandlerSelector>());
		}

		private void AddComponentByInstallationTypeSelector(IWindsorContainer container, CommandLineArgs args)
		{
			// Reads the settings file named on the command line directly, instead of going through
			// the registered persister.
			var serverSettingsStore = new ServerSettingsStore(args.SettingsFile);
			var settings = serverSettingsStore.Load();

			var componentSelector = new ComponentByInstallationTypeHandlerSelector { InstallationType = settings.InstallationType };

			// Registered as this exact instance, so resolving the selector type yields the same
			// object the kernel consults.
			container.Register(
				Component.For<ComponentByInstallationTypeHandlerSelector>().Instance(componentSelector));

			container.Kernel.AddHandlerSelector(componentSelector);
		}

		public void AddHandlerSelectorForOnlineReservations(IWindsorContainer container)
		{
			container.Register(
				Component.For<OnlineReservationAPISelector>());

			container.Kernel.AddHandlerSelector(container.Resolve<OnlineReservationAPISelector>());
		}

		public void AddHandlerSelectorForActiveModules(IWindsorContainer container)
		{
			container.Register(
				Component.For<ComponentByActiveModuleSelector>());

			container.Kernel.AddHandlerSelector(container.Resolve<ComponentByActiveModuleSelector>());
		}

		public void ConfigureLicenseSystem(IWindsorContainer container)
		{
			// License configuration, validation and module check share one transaction; Commit is
			// reached only if all three return without throwing.
			using (UnitOfWork.Start())
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				var licenseContainer = container.Resolve<LicenseContainer>();
				container.Resolve<ILicenseSystemConfigurator>()
					.Configure(licenseContainer);

				container.Resolve<INanoposLicenseValidator>().Validate();
				container.Resolve<IServerModuleChecker>().Check();
				tx.Commit();
			}
		}

		public void ConfigureCustomQueries(IWindsorContainer container)
		{
			using (UnitOfWork.Start())
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				// Runs in its own unit of work and transaction, so the unit of work factory must
				// already be configured.
				container.Resolve<ICustomQueryProvider>().Initialize();
				tx.Commit();
			}
		}
	}
}

/*
 * Holds the process-wide container. Initialize registers settings persisters for the files named
 * on the command line and insists on a Hibernate file. It then hands
 * ConfigureContainerAndUnitOfWork a callback that configures the unit of work with post-load
 * listeners built from container repositories. InitializeFromTest takes the same path with a ready
 * NHibernate Configuration and empty arguments. Resolve forwards to Container, and Dispose tears
 * down the container, the unit of work factory and localization.
 */
using System;
using Castle.MicroKernel;
using Castle.Windsor;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Infrastructure.System;
using NHibernate.Cfg;
using CALVILIO.POS.Common.Localization;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server
{
	public static class IoC
	{
		public static IWindsorContainer Container { get; private set; }

		public static void Initialize(CommandLineArgs args, IWindsorContainer container)
		{
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}

			if (!String.IsNullOrEmpty(args.SettingsFile))
			{
				container.RegisterDefault<IObjectPersister<ServerSettings>>(new ServerSettingsStore(args.SettingsFile));
			}
			if (!String.IsNullOrEmpty(args.HibernateFile))
			{
				container.RegisterDefault<IObjectPersister<HibernateSettings>>(new HibernateSettingsStore(args.HibernateFile));
			}
			// Checked after the registrations above, so with an empty Hibernate path the
			// ServerSettings persister is still registered before the ArgumentException is thrown.
			if (String.IsNullOrEmpty(args.HibernateFile))
			{
				throw new ArgumentException("el fichero de configuración no puede ser null ni vacío");
			}
		    
            // The callback runs after RegisterComponents, so the repositories can be resolved; the
            // workplace listener gets true only when the saved InstallationType is Standalone.
            ConfigureContainerAndUnitOfWork(container, configuredContainer => new UnitOfWorkConfigurator().Configure(
				args.HibernateFile,
				new EscPosTemplatePostLoadListener(configuredContainer.Resolve<IEscPosTemplateConfigurationRepository>()),
				new RdlTemplatePostLoadListener(configuredContainer.Resolve<IRdlBodyRepository>()),
				new AdminProfilePostLoadListener(configuredContainer.Resolve<ICustomPermissionRepository>()),
				new WorkplacePostLoadListener(configuredContainer.Resolve<ICompanyRepository>(), configuredContainer.Resolve<IObjectPersister<ServerSettings>>().Load().InstallationType == InstallationType.Standalone)
				), args);
		}

		public static void InitializeFromTest(IWindsorContainer preConfiguredContainer, Configuration configuration)
		{
			if (preConfiguredContainer == null)
			{
				throw new ArgumentNullException("preConfiguredContainer");
			}

			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			// Same listeners as Initialize, except that the workplace listener always gets false
			// and the arguments name no files.
			ConfigureContainerAndUnitOfWork(preConfiguredContainer, configuredContainer => new UnitOfWorkConfigurator().Configure(
					configuration,
					new EscPosTemplatePostLoadListener(configuredContainer.Resolve<IEscPosTemplateConfigurationRepository>()),
					new RdlTemplatePostLoadListener(configuredContainer.Resolve<IRdlBodyRepository>()),
					new AdminProfilePostLoadListener(configuredContainer.Resolve<ICustomPermissionRepository>()),
					new WorkplacePostLoadListener(configuredContainer.Resolve<ICompanyRepository>(), false)
					), new CommandLineArgs(new string[0]));
		}

        private static void ConfigureContainerAndUnitOfWork(IWindsorContainer preConfiguredContainer, Action<IWindsorContainer> configureUnitOfWork, CommandLineArgs args)
        {
	        // Assigned first, so IoC.Resolve already works while the later steps run.
	        Container = preConfiguredContainer;

	        var containerInitializer = new ContainerConfigurator();
	        containerInitializer.RegisterComponents(Container, args);
	        // The unit of work is configured before ConfigureLicenseSystem and
	        // ConfigureCustomQueries, which both start units of work; the two selector
	        // registrations come after the license system is configured.
	        configureUnitOfWork(Container);
	        containerInitializer.ConfigureLicenseSystem(Container);
	        containerInitializer.AddHandlerSelectorForActiveModules(Container);
	        containerInitializer.AddHandlerSelectorForOnlineReservations(Container);
	        containerInitializer.ConfigureCustomQueries(Container);
        }

        /// <summary>
        /// Container is null until one of the two initializers has run.
        /// </summary>
        public static object Resolve(Type type)
		{
			return Container.Resolve(type);
		}

		public static T Resolve<T>()
		{
			return Container.Resolve<T>();
		}

		public static void Dispose()
		{
			if (Container == null)
			{
				throw new InvalidOperationException("No se puede hacer un Dispose de IoC porque el contenedor no ha sido inicializado previamente");
			}
			Container.Dispose();
			UnitOfWork.DisposeUnitOfWorkFactory();
			Localize.ResetToDefaultConfiguration();
		}
	}
}

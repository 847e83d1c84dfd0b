/*
 * Registers infrastructure services. The system environment, database backup and Adyen message
 * factory are mapped explicitly. Compressors and online reservation APIs are then found by
 * scanning. Each API implementation is registered under its own type, with a component name formed
 * by formatting its class name into "api.{0}", so callers pick an API by that name.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.Stack.Castle;

using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.Infrastructure.Logging;
using CALVILIO.POS.Infrastructure.Backup;
using CALVILIO.POS.Infrastructure.Backup.Impl;
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class InfrastructureInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Install system environment.
			container.Register(Component.For<ISystemEnvironment>().ImplementedBy<SystemEnvironment>());
				
			// Install db backup.
			container.Register(Component.For<IDBBackup>().ImplementedBy<CompressedDBBackup>());
            // IDBBackup now has two components; Windsor resolves the one registered first,
            // CompressedDBBackup, by default, while DBBackup can still be reached by its name or
            // as part of a collection.
            container.Register(Component.For<IDBBackup>().ImplementedBy<DBBackup>());

			// Install adyen message factory
			container.Register(Component.For<IAdyenMessageFactory>().ImplementedBy<AdyenMessageFactory>());

			// Install compressors. We want to register all compressors under the
			// CALVILIO.POS.*.Impl namespace with every interface they implement.
			container
				.Register(Classes.FromAssemblyContaining<Compressor>()
					.Where(type => type.NamespaceEndsWith(".Impl"))
					.WithService.Select(Service.IsUnderNamespace("CALVILIO.POS"))
				);

			// Service API
			container
				.Register(Classes
					.FromAssemblyContaining<CALVILIO.POS.Infrastructure.OnlineReservations.IOnlineReservationsAPI>()
					.BasedOn<CALVILIO.POS.Infrastructure.OnlineReservations.IOnlineReservationsAPI>()
					.WithService.Self()
					.Configure(x => x.Named("api.{0}".F(x.Implementation.Name)))
				);
		}
	}
}

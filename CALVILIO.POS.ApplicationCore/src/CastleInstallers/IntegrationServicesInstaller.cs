/*
 * Registers AgoraServer's integration components. Importers and exporters are matched only by the
 * simple name of a generic interface they implement, so an interface with that name in any
 * namespace counts, and each match is registered under its own type. XmlIntegrationService is
 * looked up by its assembly-qualified name with throwOnError set, so a missing type fails at
 * install time.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using System;
using System.Linq;
using CALVILIO.Stack.Castle;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class IntegrationServicesInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// install mobile data importers generic class handler
			container
				.Register(Classes
					.FromAssemblyNamed("AgoraServer")
					.Where(type => type.GetInterfaces().Any(x => x.Name == "IImporter`1"))
					.WithService.Self()
				);

			// install mobile data exporters generic class handler
			container
				.Register(Classes
					.FromAssemblyNamed("AgoraServer")
					.Where(type => type.GetInterfaces().Any(x => x.Name == "IExporter`1" ||
					                                             x.Name == "IMasterDataExporter`1" ||
					                                             x.Name == "IProductImagesExporter`1" ||
					                                             x.Name == "IOpenedTicketsExporter`1"))
					.WithService.Self()
				);

			// install XML Integration Service
			container
				.Register(
					Component.For(Type.GetType("CALVILIO.POS.Server.IntegrationServices.Impl.XmlIntegrationService, AgoraServer", /* throw = */ true) )
				);

			// Exposes each class in the IntegrationServices.Impl namespace under its first
			// interface.
			container
				.Register(Classes
					.FromAssemblyNamed("AgoraServer")
					.Where(Implementation.IsInNamespace("CALVILIO.POS.Server.IntegrationServices.Impl"))
					.WithService
					.Select(Service.FirstInterface)
				);
		}
	}
}

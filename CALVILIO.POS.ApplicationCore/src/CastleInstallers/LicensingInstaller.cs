/*
 * Registers licensing. LicenseContainer is its own service, SystemEnvironment serves as
 * ILicensingEnvironment, and classes in the licensing assembly's ".Impl" namespaces are exposed
 * under their CALVILIO.POS interfaces.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.Stack.Castle;

using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class LicensingInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Install the license container.
			container.Register(Component.For<LicenseContainer>());
			// InfrastructureInstaller also registers SystemEnvironment under its default name;
			// this explicit name keeps the two components distinct.
			container.Register(Component.For<ILicensingEnvironment>().ImplementedBy<SystemEnvironment>().Named("LicensingEnvironment"));

			// Install licensing components.
			container
				.Register(Classes
					.FromAssemblyContaining<LicenseContainer>()
					.Where(type => type.NamespaceEndsWith(".Impl"))
					.WithService.Select(Service.IsUnderNamespace("CALVILIO.POS"))
				);
		}
	}
}

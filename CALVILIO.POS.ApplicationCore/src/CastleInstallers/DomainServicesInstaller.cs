/*
 * Registers the domain's service implementations, meaning the classes in CALVILIO.POS.Domain whose
 * namespace ends in ".Impl". Event listener Impl classes are left out, because
 * DomainEventsListenerInstaller registers them under names built per event.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.Stack.Castle;

using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class DomainServicesInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Each class is exposed under every interface it has within CALVILIO.POS.
			container
				.Register(Classes
					.FromAssemblyNamed("CALVILIO.POS.Domain")
					.Where(t => t.NamespaceEndsWith(".Impl") && t.Namespace != "CALVILIO.POS.Domain.EventListeners.Impl")
					.WithService.Select(Service.IsUnderNamespace("CALVILIO.POS")));
		}
	}
}

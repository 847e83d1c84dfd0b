/*
 * Registers the classes of CALVILIO.POS.Persistence whose namespace ends in ".Impl" or
 * ".Repositories", each under its first interface, so repositories resolve through the interface
 * they declare first.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.Stack.Castle;

using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class PersistenceInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container
				.Register(Classes
					.FromAssemblyNamed("CALVILIO.POS.Persistence")
					.Where(t => t.NamespaceEndsWith(".Impl") || t.NamespaceEndsWith(".Repositories"))
					.WithService
					.Select(Service.FirstInterface)
				);
		}
	}
}

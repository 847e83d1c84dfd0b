/*
 * Registers the AgoraServer classes in the ScaleSystem.Impl namespace, each under its first
 * interface, so the order in which interfaces are declared decides the service.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.Stack.Castle;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class ScaleSystemInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container
				.Register(Classes
					.FromAssemblyNamed("AgoraServer")
					.Where(Implementation.IsInNamespace("CALVILIO.POS.Server.ScaleSystem.Impl"))
					.WithService
					.Select(Service.FirstInterface)
				);
		}
	}
}

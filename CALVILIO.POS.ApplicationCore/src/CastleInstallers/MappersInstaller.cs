/*
 * Scans the AgoraServer assembly for classes in the server mappers Impl namespace and registers
 * each under its first interface.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.Stack.Castle;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	/// <summary>
	/// Server mapper implementations, each exposed under its first interface.
	/// </summary>
	public class MappersInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Loading the assembly by name throws here if AgoraServer cannot be found.
			container
				.Register(Classes
					.FromAssemblyNamed("AgoraServer")
					.Where(Implementation.IsInNamespace("CALVILIO.POS.Server.Mappers.Impl"))
					.WithService
					.Select(Service.FirstInterface)
				);
		}
	}
}

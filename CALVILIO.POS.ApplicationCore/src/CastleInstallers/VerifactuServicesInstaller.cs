/*
 * Registers the AgoraServer classes that the IsInNamespace check accepts for the Verifactu Impl
 * namespace, each under its first interface.
 */
using Castle.MicroKernel;
using CALVILIO.Stack.Castle;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	/// <summary>
	/// Verifactu implementations from the server, exposed under their first interface.
	/// </summary>
	public class VerifactuServicesInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// A class with several interfaces can be resolved only through the first one.
			container
				.Register(Classes
					.FromAssemblyNamed("AgoraServer")
					.Where(t => t.IsInNamespace("CALVILIO.POS.Server.Verifactu.Impl"))
					.WithService
					.Select(Service.FirstInterface)
				);
		}
	}
}

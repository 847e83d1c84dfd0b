/*
 * Registers AgoraServer's service layer. Every class in Services.Impl goes under its first
 * interface. The UniversalPay and Adyen gateways are then registered under their gateway
 * interfaces with explicit names. Gateway types are looked up with throwOnError set, so a type
 * that is missing or renamed fails at install time.
 */
using System.Reflection;
using CALVILIO.Stack.Castle;

using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class ServerServicesInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container
				.Register(Classes
					.FromAssemblyNamed("AgoraServer")
					.Where(Implementation.IsInNamespace("CALVILIO.POS.Server.Services.Impl"))
					.WithService
					.Select(Service.FirstInterface)
				);
			
			//UniversalPay Gateway
			container.Register(Component.For(Assembly.Load("AgoraServer").GetType("CALVILIO.POS.Server.Services.IUniversalPayGateway", /* throw = */ true))
			                   .ImplementedBy(Assembly.Load("AgoraServer").GetType("CALVILIO.POS.Server.Services.Impl.UniversalPayGateway", /* throw = */ true))
			                   .Named ("UniversalPayGateway"));

			// Both gateway classes sit in Services.Impl and were already scanned above under their
			// default names, so the explicit names are what keep these second components distinct.
			container.Register(Component.For(Assembly.Load("AgoraServer").GetType("CALVILIO.POS.Server.Services.IAdyenGateway", true))
							   .ImplementedBy(Assembly.Load("AgoraServer").GetType("CALVILIO.POS.Server.Services.Impl.AdyenGateway", true))
							   .Named("AdyenGateway"));
		}
	}
}

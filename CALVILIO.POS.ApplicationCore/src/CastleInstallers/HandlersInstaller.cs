/*
 * Registers each AgoraServer class derived from the open generic AbstractMessageHandler<T>,
 * exposed through its base type. These handlers are transient, so every resolve returns a new
 * instance.
 */
using System.Reflection;
using CALVILIO.Stack.Castle;

using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class HandlersInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Get server assebly.
			var server = Assembly.Load("AgoraServer");

			// Get abstract message handler type.
			var abstractMessageHandlerType = server.GetType("CALVILIO.POS.Server.Handlers.Common.AbstractMessageHandler`1");

			// Install message handlers.
			container
				.Register(Classes
					.FromAssembly(server)
					.BasedOn(abstractMessageHandlerType)
					.WithService.Base()
					.Configure(c => c.LifestyleTransient())
				);
		}
	}
}

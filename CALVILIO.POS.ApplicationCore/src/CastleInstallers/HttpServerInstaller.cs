/*
 * Wires up the HTTP layer. IHttpHandlerFactory maps to HttpHandlerFactory. Every HttpHandler
 * subclass from AgoraServer and from the infrastructure assembly is registered as transient under
 * its own concrete type, so callers resolve a specific handler class rather than a shared service.
 * Finally, each class in AgoraServer's HttpServer.Impl namespace is registered under its first
 * interface.
 */
using System.Reflection;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.Stack.Castle;

using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class HttpServerInstaller : IWindsorInstaller
	{
		/// <summary>
		/// AgoraServer is loaded before anything is registered, so if it cannot be found
		/// Assembly.Load throws and this installer registers nothing.
		/// </summary>
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Get server assembly.
			var server = Assembly.Load("AgoraServer");

			// Register http handler factory.
			container.Register<IHttpHandlerFactory, HttpHandlerFactory>();

			// Install server http handlers.
			container.Register(Classes
				.FromAssembly(server)
				.BasedOn(typeof(CALVILIO.POS.Infrastructure.Http.HttpHandler))
				.WithService.Self()
				.Configure(x => x.LifestyleTransient())
			);

			// Install client http handlers.
			container.Register(Classes
				.FromAssembly(typeof(CALVILIO.POS.Infrastructure.Http.HttpHandler).Assembly)
				.BasedOn(typeof(CALVILIO.POS.Infrastructure.Http.HttpHandler))
				.WithService.Self()
				.Configure(x => x.LifestyleTransient())
			);

			// Install http server implementations.
			container
				.Register(Classes
					.FromAssembly(server)
					.Where(Implementation.IsInNamespace("CALVILIO.POS.Server.HttpServer.Impl"))
					.WithService
					.Select(Service.FirstInterface)
					);
		}
	}
}

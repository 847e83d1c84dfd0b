using CALVILIO.POS.Infrastructure.Logging;
using CALVILIO.Stack.Castle;


using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	/// <summary>
	/// The sub-resolver supplies loggers as constructor dependencies; the facility adds logging
	/// interception to components.
	/// </summary>
	public class LogInstaller : IWindsorInstaller
	{
		/// <summary>
		/// Install logging facility and log resolver.
		/// </summary>
		/// <param name="container">container to configure</param>
		/// <param name="store">store to use</param>
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Added before any component is resolved so dependencies on loggers can be satisfied.
			container.Kernel.Resolver.AddSubResolver(new LogResolver()); // install log resolver
			container.AddFacility<LoggingInterceptorFacility>(); // install logging facility
		}
	}
}

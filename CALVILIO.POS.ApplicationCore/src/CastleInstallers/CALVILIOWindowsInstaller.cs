/*
 * Registers the classes of the assembly that defines IErrorProvider with the container, exposing
 * each one under its first interface.
 */
using Castle.MicroKernel;
using CALVILIO.Stack.Castle;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class CALVILIOWindowsInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container
				.Register(Classes
					.FromAssembly(typeof(IErrorProvider).Assembly)
					.Pick()
					.WithService.Select(Service.FirstInterface)
					);
		}
	}
}

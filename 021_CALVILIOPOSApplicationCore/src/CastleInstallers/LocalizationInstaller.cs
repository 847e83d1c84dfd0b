using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	/// <summary>
	/// Registers nothing.
	/// </summary>
	public class LocalizationInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
		}
	}
}

/*
 * Registers every class in the assembly that contains IFileSystem whose namespace ends in ".Impl"
 * with the Windsor container, exposing each one under the first interface it implements.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using Castle.MicroKernel;
using CALVILIO.Stack.Castle;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class CALVILIOCommonInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container
				.Register(Classes
					.FromAssemblyContaining<IFileSystem>()
					.Where(t => t.NamespaceEndsWith(".Impl"))
					.WithService.Select(Service.FirstInterface)
					);
		}
	}
}

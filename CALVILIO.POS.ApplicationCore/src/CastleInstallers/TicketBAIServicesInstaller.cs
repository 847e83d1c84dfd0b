/*
 * Registers TicketBAI services from AgoraServer. Impl classes that are not submitters go under
 * their first interface, then one ITicketBAIDataSubmitter is registered per TicketBAIFiscalRegion
 * value, named after that region.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using System.Reflection;

using Castle.MicroKernel;
using CALVILIO.Stack.Castle;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using System;
using System.Linq;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class TicketBAIServicesInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Get server assebly.
			var server = Assembly.Load("AgoraServer");

			// Get submitter service defintion type.
			var submitterInterfaceType = server.GetType("CALVILIO.POS.Server.TBAI.ITicketBAIDataSubmitter");

			// Install TicketBAI Services installer
			container.Register(Classes
				.FromAssembly(server)
				.Where(t => t.IsInNamespace("CALVILIO.POS.Server.TBAI.Impl") && !t.Name.EndsWith("Submitter"))
				.WithService
				.Select(Service.FirstInterface)
			);

			string[] submitterNames = Enum.GetNames(typeof(TicketBAIFiscalRegion));

			foreach(var region in submitterNames)
			{
				// Single needs exactly one type that is assignable to the submitter interface and
				// whose name contains the region; finding none or several throws. The interface
				// itself also passes IsAssignableFrom, so its name must not contain a region name.
				var submitter = server.GetTypes().Single(x => submitterInterfaceType.IsAssignableFrom(x) && x.Name.Contains(region));

				container.Register(Component.For(submitterInterfaceType).ImplementedBy(submitter).Named(region));
			}
		}
	}
}

/*
 * Registers the smart menu subsystem from AgoraServer through reflection. One status object is
 * created and shared by all its consumers. Impl services other than operations go under their
 * first interface. Each SmartMenuOperation<,> subclass is registered as transient under a
 * lowercase name read from its OperationTypeAttribute.
 */
using System;
using System.Reflection;
using CALVILIO.Common.Extensions;
using CALVILIO.Stack.Castle;

using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class SmartMenuServicesInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Get server assebly.
			var server = Assembly.Load("AgoraServer");

			// Get generic smart menu operation type
			var smartMenuOpType = server.GetType("CALVILIO.POS.Server.SmartMenu.SmartMenuOperation`2");

			// Get smart menu sync status
			var statusType = server.GetType ("CALVILIO.POS.Server.SmartMenu.SmartMenuOrdersManagerStatus");
			// Activator.CreateInstance needs a public parameterless constructor on the status
			// type.
			var smart_instance = Activator.CreateInstance (statusType);

			// Register status as singleton
			container.Register( Component.For(statusType).Instance(smart_instance));

			// install smart menu services 
			container
				.Register(Classes
					.FromAssembly(server)
					.Where(t => t.IsInNamespace("CALVILIO.POS.Server.SmartMenu.Impl") && !t.Name.EndsWith("Operation"))
					.WithService
					.Select(Service.FirstInterface)
				);

			// Install smart menu operations
			var operationAttType = server.GetType("CALVILIO.POS.Server.SmartMenu.OperationTypeAttribute");
			var typeProperty = operationAttType.GetProperty("Type");
			container.Register(Classes.FromAssembly(server)
				.BasedOn(smartMenuOpType)
				.WithService.Base()
				.Configure(c =>
				{
					// The operation class itself must carry OperationTypeAttribute (inherit is
					// false); if it does not, indexing [0] throws during registration.
					var at = c.Implementation.GetCustomAttributes(operationAttType, false)[0];
					var type = (string)typeProperty.GetGetMethod().Invoke(at, null);
					// Example: a Type of "AddItem" gives the component name "additem", so two
					// operations whose Type differs only in case would clash.
					c.LifestyleTransient().Named(type.ToLower());
				}));
		}
	}
}

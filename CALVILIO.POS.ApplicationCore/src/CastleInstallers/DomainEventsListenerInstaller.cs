/*
 * Finds domain event listeners through reflection and registers each one once for every closed
 * IDomainEventListener<T> it implements. The candidate types come from the listener Impl namespace
 * of CALVILIO.POS.Domain and the listener namespace of AgoraServer. Both assemblies are loaded by
 * name while the installer runs, so Assembly.Load throws if either one is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	public class DomainEventsListenerInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Register the domain event listeners defined in the domain.
			var domain = Assembly.Load("CALVILIO.POS.Domain");
			// GetType returns null when the name is not found; no interface then equals it, and no
			// listener is registered.
			var baseType = domain.GetType("CALVILIO.POS.Domain.EventListeners.IDomainEventListener`1");
			foreach (var mapping in
				from t in GetDomainTypes(domain).Concat(GetServerTypes())
				let interfaces =
					from i in t.GetInterfaces()
					where i.IsGenericType
					where i.GetGenericTypeDefinition() == baseType
					select i
				select new { Handler = t, Interfaces = interfaces })
			{
				foreach (var item in mapping.Interfaces)
				{
					// Gives each component its own name, so one handler for several events, or
					// several handlers for one event, do not clash. Example: a handler named
					// Mailer that implements IDomainEventListener<OrderClosed> gets the name
					// "IDomainEventListener<OrderClosed>-Mailer".
					var name = String.Format("{0}<{1}>-{2}",
						item.Name.Substring(0, item.Name.IndexOf("`")),
						item.GetGenericArguments()[0].Name,
						mapping.Handler.Name);
					container
						.Register(Component
							.For(item)
							.ImplementedBy(mapping.Handler)
							.Named(name));
				}
			}
		}

		// Get the event listener types of the domain.
		IEnumerable<Type> GetDomainTypes(Assembly assembly)
		{
			return assembly.GetTypes()
				.Where(t => t.Namespace == "CALVILIO.POS.Domain.EventListeners.Impl");
		}

		// Get the event listener types of the server.
		IEnumerable<Type> GetServerTypes()
		{
			var server = Assembly.Load("AgoraServer");
			return server.GetTypes()
				.Where(t => t.Namespace == "CALVILIO.POS.Server.EventListeners");
		}
	}
}

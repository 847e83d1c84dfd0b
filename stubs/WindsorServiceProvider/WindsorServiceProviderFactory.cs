// Stands in for Castle.Windsor.MsDependencyInjection (WindsorServiceProviderFactory), which is served
// for net6.0 only. The server hands it to the generic host (UseServiceProviderFactory) so that the
// host's services and the server's own components live in one Windsor container: every
// ServiceDescriptor of the host's IServiceCollection is registered into Windsor, and the host
// resolves everything through it.

using System;
using System.Collections.Generic;
using System.Linq;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Lifestyle.Scoped;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using Microsoft.Extensions.DependencyInjection;
using ServiceDescriptor = Microsoft.Extensions.DependencyInjection.ServiceDescriptor;

namespace Castle.Windsor.MsDependencyInjection
{
	/// <summary>
	/// Builds a Windsor container from the host's service collection and hands out a service
	/// provider that resolves through it.
	/// </summary>
	public class WindsorServiceProviderFactory : IServiceProviderFactory<IWindsorContainer>
	{
		public IWindsorContainer CreateBuilder(IServiceCollection services)
		{
			var container = new WindsorContainer();
			container.Kernel.Resolver.AddSubResolver(new DescriptorCollectionResolver(container.Kernel));

			var provider = new WindsorServiceProvider(container);
			container.Register(
				Component.For<IWindsorContainer>().Instance(container),
				Component.For<IServiceProvider, IServiceScopeFactory>().Instance(provider));

			var index = 0;
			foreach (var descriptor in services)
			{
				container.Register(ToRegistration(descriptor, provider, DescriptorCollectionResolver.NamePrefix + index++));
			}

			return container;
		}

		public IServiceProvider CreateServiceProvider(IWindsorContainer containerBuilder)
		{
			return containerBuilder.Resolve<IServiceProvider>();
		}

		/// <summary>
		/// The last descriptor of a service is the one a single resolve gets (IsDefault); all of
		/// them, in order, are what a collection gets.
		/// </summary>
		private static IRegistration ToRegistration(ServiceDescriptor descriptor, WindsorServiceProvider provider, string name)
		{
			var registration = Component.For(descriptor.ServiceType).Named(name).IsDefault();

			if (descriptor.ImplementationInstance != null)
			{
				registration = registration.Instance(descriptor.ImplementationInstance);
			}
			else if (descriptor.ImplementationFactory != null)
			{
				var factory = descriptor.ImplementationFactory;
				registration = registration.UsingFactoryMethod((kernel, context) => factory(provider));
			}
			else
			{
				registration = registration.ImplementedBy(descriptor.ImplementationType)
					.PropertiesIgnore(property => true);
			}

			switch (descriptor.Lifetime)
			{
				case ServiceLifetime.Singleton:
					return registration.LifestyleSingleton();
				case ServiceLifetime.Scoped:
					return registration.LifestyleScoped<RootOrCurrentScopeAccessor>();
				default:
					return registration.LifestyleTransient();
			}
		}
	}

	/// <summary>
	/// Resolves through the Windsor container. Services registered nowhere give null, as
	/// IServiceProvider asks; a requested IEnumerable&lt;T&gt; gives every T registered.
	/// </summary>
	public class WindsorServiceProvider : IServiceProvider, IServiceScopeFactory, IDisposable
	{
		private readonly IWindsorContainer container;
		private readonly IDisposable scope;

		public WindsorServiceProvider(IWindsorContainer container)
			: this(container, null)
		{
		}

		private WindsorServiceProvider(IWindsorContainer container, IDisposable scope)
		{
			this.container = container;
			this.scope = scope;
		}

		public object GetService(Type serviceType)
		{
			if (serviceType.IsGenericType && serviceType.GetGenericTypeDefinition() == typeof(IEnumerable<>))
			{
				var itemType = serviceType.GetGenericArguments()[0];
				return container.Kernel.HasComponent(itemType)
					? container.ResolveAll(itemType)
					: Array.CreateInstance(itemType, 0);
			}

			return container.Kernel.HasComponent(serviceType) ? container.Resolve(serviceType) : null;
		}

		public IServiceScope CreateScope()
		{
			return new Scope(new WindsorServiceProvider(container, container.BeginScope()));
		}

		/// <summary>
		/// The root provider disposes the container; a scope's provider ends its scope.
		/// </summary>
		public void Dispose()
		{
			if (scope != null)
			{
				scope.Dispose();
			}
			else
			{
				container.Dispose();
			}
		}

		private sealed class Scope : IServiceScope
		{
			private readonly WindsorServiceProvider provider;

			public Scope(WindsorServiceProvider provider)
			{
				this.provider = provider;
			}

			public IServiceProvider ServiceProvider => provider;

			public void Dispose() => provider.Dispose();
		}
	}

	/// <summary>
	/// Gives the host's own services (those registered from descriptors) every registered item of
	/// a collection they take, an empty one when there is none, as the default provider does. The
	/// container's other components keep whatever collection resolver their owner adds.
	/// </summary>
	public class DescriptorCollectionResolver : CollectionResolver
	{
		public const string NamePrefix = "ms-di-";

		public DescriptorCollectionResolver(IKernel kernel)
			: base(kernel, true)
		{
		}

		public override bool CanResolve(CreationContext context, ISubDependencyResolver contextHandlerResolver, ComponentModel model, DependencyModel dependency)
		{
			return model.Name != null && model.Name.StartsWith(NamePrefix, StringComparison.Ordinal)
				&& base.CanResolve(context, contextHandlerResolver, model, dependency);
		}
	}

	/// <summary>
	/// Scoped services resolved inside a scope live as long as it; resolved outside any scope they
	/// live as long as the root, as with the default provider.
	/// </summary>
	public class RootOrCurrentScopeAccessor : IScopeAccessor
	{
		private static readonly DefaultLifetimeScope root = new DefaultLifetimeScope();

		public ILifetimeScope GetScope(CreationContext context)
		{
			return (ILifetimeScope)CallContextLifetimeScope.ObtainCurrentScope() ?? root;
		}

		public void Dispose()
		{
		}
	}
}

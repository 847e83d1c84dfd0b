using System;
using Castle.MicroKernel;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
	public class ServiceLocator : IServiceLocator
	{
		private readonly IKernel kernel;

		public ServiceLocator(IKernel kernel)
		{
			this.kernel = kernel;
		}

		/// <summary>
		/// Delegates to the Windsor kernel, which throws if no component is registered for T.
		/// </summary>
		public T Resolve<T>() where T : class
		{
			return kernel.Resolve<T>();
		}

		public object Resolve(Type type)
		{
			return kernel.Resolve(type);
		}
	}
}

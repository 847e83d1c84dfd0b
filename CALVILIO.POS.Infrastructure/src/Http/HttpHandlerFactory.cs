/*
 * Creates request handlers through the Castle kernel, passing webRoot as a named constructor
 * argument, and releases each handler back to the kernel once its request is done.
 */
using System;
using Castle.MicroKernel;

namespace CALVILIO.POS.Infrastructure.Http
{
    public class HttpHandlerFactory : IHttpHandlerFactory
    {
        private readonly IKernel kernel;

        public HttpHandlerFactory(IKernel kernel)
        {
            this.kernel = kernel;
        }

        public IHttpHandler Create(Type handlerType, string webRoot)
        {
            return (IHttpHandler) kernel.Resolve(handlerType, new Arguments { { "webRoot", webRoot } });
        }
        public void Destroy(IHttpHandler handler)
        {
            kernel.ReleaseComponent(handler);
        }
    }
}

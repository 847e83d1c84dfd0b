/*
 * Wraps an HttpServer built from the given handler factory and permission configurator. Start
 * applies the routes from RoutesBuilder.Build and only then listens on the requested port, and
 * Stop shuts the server down.
 */
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.NativeBridge.Handlers;
using Newtonsoft.Json.Converters;

namespace CALVILIO.POS.NativeBridge
{
    public class BridgeServer
    {
        private readonly HttpServer server;

        public BridgeServer(IHttpHandlerFactory handlerFactory, IHttpServerPermissionConfigurator permissionConfigurator)
        {
            server = new HttpServer(handlerFactory, permissionConfigurator);
        }

        public void Start(int port)
        {
            server.Configure(RoutesBuilder.Build);
            server.Start(port, false, false, "bridge-server");
        }

        public void Stop()
        {
            server.Stop();
        }
    }
}

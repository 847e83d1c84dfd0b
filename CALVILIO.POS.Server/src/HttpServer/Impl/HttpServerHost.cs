/*
 * Abstract host that owns an embedded HTTP server and its start and stop cycle. The constructor
 * builds the server and registers the shared routes plus any routes a subclass adds. Subclasses
 * supply the resource archive name and read the port, web root, SSL flag and enabled state from
 * the server settings. Start loads the settings fresh, unpacks the resource archive into the web
 * root, configures HTTP permissions for the port, and then starts serving. Stop halts the server.
 */
using System.IO;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.Services;
using log4net;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public abstract class HttpServerHost : IServerHost
    {
        private readonly IZipExtractor extractor = null;
        private readonly ISystemEnvironment environment = null;
        private readonly LicenseContainer licenseContainer;
        private readonly IHttpServerPermissionConfigurator permissionConfigurator;
        private readonly IObjectPersister<ServerSettings> settingsStore = null;
        private readonly Infrastructure.Http.HttpServer server = null;

        protected abstract void AddAdditionalRoutes(RouteTable routes);
        protected abstract string ResourceFile { get; }
        protected abstract int GetHttpPort(ServerSettings settings);
        protected abstract string GetWebRoot(ServerSettings settings);
        protected abstract bool IsEnabled(ServerSettings settings);
        protected abstract bool GetRequireSSL(ServerSettings settings);

        public HttpServerHost(IObjectPersister<ServerSettings> settingsStore, IZipExtractor extractor, 
            ISystemEnvironment environment, IHttpHandlerFactory factory, IHttpServerPermissionConfigurator permissionConfigurator, 
            LicenseContainer licenseContainer)
        {
            this.settingsStore = settingsStore;
            this.environment = environment;
            this.permissionConfigurator = permissionConfigurator;
            this.extractor = extractor;
            this.licenseContainer = licenseContainer;
            // Routes are configured from inside this constructor. If the server runs the route
            // callback right away, the abstract AddAdditionalRoutes runs before any subclass
            // constructor body, so an override must not rely on fields set there.
            server = new Infrastructure.Http.HttpServer(factory, permissionConfigurator);
            ConfigureRoutes();
        }

        private void ConfigureRoutes()
        {
            server.Configure(routes =>
            {
                // Fixed paths for the bus, version, liveness, resources and database images, with
                // StaticHttpHandler registered as the Default handler.
                routes
                    .Add<BusHttpHandler>("/bus/")
                    .Add<VersionHttpHandler>("/version/")
                    .Add<IsAliveHttpHandler>("/is-alive/")
                    .Add<ResHttpHandler>("/res/")
                    .Add<ImageHttpHandler>("/db-image/")
                    .Default<StaticHttpHandler>();

                // Subclass routes are added after the shared ones, in the same route table.
                AddAdditionalRoutes(routes);
            });
        }

        protected virtual void ExtractResources(string path)
        {
            // The archive named by ResourceFile is resolved against the application's location and
            // unpacked into the given path.
            extractor.Extract(Path.Combine(environment.ApplicationLocation, ResourceFile), path);
        }

        protected virtual void SetupPermissions(int port, bool ssl)
        {
            permissionConfigurator.Configure(port, ssl);
        }

        public void Start()
        {
            ServerSettings settings = settingsStore.Load();
            // A disabled host returns without extracting resources, setting permissions or
            // starting the server.
            if (!IsEnabled(settings)) return;
            string webRoot = GetWebRoot(settings);
            int port = GetHttpPort(settings);
            bool useSSl = GetRequireSSL(settings);

            // Resources are extracted and permissions set before the server starts, so the files
            // exist and the port is configured before the server is started.
            ExtractResources(webRoot);
            SetupPermissions(port, useSSl);
            // The third argument is true only for a Regular license type.
            server.Start(port, useSSl, licenseContainer.LicenseType == LicenseType.Regular, webRoot);
        }

        public void Stop()
        {
            server.Stop();
        }
    }
}

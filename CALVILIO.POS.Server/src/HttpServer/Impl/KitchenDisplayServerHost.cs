/*
 * Configures the kitchen display web server on top of the shared HttpServerHost base. It names the
 * embedded KDS resource archive and reads the port, web root and SSL flag from the KDS-specific
 * fields of ServerSettings. It also adds reseller-script and client-log routes to the base route
 * table. The base class calls these overrides, and this class holds no state of its own.
 */
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class KitchenDisplayServerHost : HttpServerHost
    {
        public KitchenDisplayServerHost(IObjectPersister<ServerSettings> settingsStore,
            IZipExtractor extractor,
            ISystemEnvironment environment,
            IHttpHandlerFactory factory,
            IHttpServerPermissionConfigurator permissionConfigurator,
            LicenseContainer licenseContainer)
            : base(settingsStore, extractor, environment, factory, permissionConfigurator, licenseContainer)
        {
        }

        protected override void AddAdditionalRoutes(RouteTable routes)
        {
            routes
                .Add<ResellerKdsScriptHttpHandler>("/reseller/")
                .Add<LogHttpHandler>("/log");
        }

        protected override string ResourceFile { get { return "Resources.KDS.zip"; } }

        protected override int GetHttpPort(ServerSettings settings)
        {
            return settings.HttpKitchenDisplayPort;
        }

        protected override string GetWebRoot(ServerSettings settings)
        {
            return settings.HttpKitchenDisplayWebRoot;
        }

        protected override bool IsEnabled(ServerSettings settings)
        {
            // Both conditions must hold, so the module flag alone does not start the server when
            // InstallationType is None.
            return settings.EnableHttpKitchenDisplayModule && settings.InstallationType != InstallationType.None;
        }

        protected override bool GetRequireSSL(ServerSettings settings)
        {
            return settings.EnableHttpKitchenDisplaySSL;
        }
    }
}

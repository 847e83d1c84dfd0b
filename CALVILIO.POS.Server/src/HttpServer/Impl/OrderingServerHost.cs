using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class OrderingServerHost : HttpServerHost
    {
        public OrderingServerHost(
            IObjectPersister<ServerSettings> settingsStore,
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
                .Add<ResellerPosScriptHttpHandler>("/reseller/")
#if DEBUG
                .Add<PrepareDatabaseForOrderingTestsHandler>("/prepare-ordering-test-db/")
#endif
                .Add<InstallationTypeHttpHandler>("/installation-type/")
                .Add<LogHttpHandler>("/log/")
                .Add<UploadFullLogHttpHandler>("/log/upload/");
        }
        protected override string ResourceFile { get { return "Resources.Ordering.zip"; } }

        protected override int GetHttpPort(ServerSettings settings)
        {
            return settings.HttpPort;
        }

        protected override string GetWebRoot(ServerSettings settings)
        {
            return settings.HttpWebRoot;
        }

        protected override bool IsEnabled(ServerSettings settings)
        {
            return settings.InstallationType != InstallationType.None;
        }

        protected override bool GetRequireSSL(ServerSettings settings)
        {
            return settings.EnableHttpServerSSL;
        }
    }
}

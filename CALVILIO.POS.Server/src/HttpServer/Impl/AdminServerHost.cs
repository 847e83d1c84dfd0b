/*
 * Configures the admin HTTP server host. It takes its port, web root and SSL flag from the admin
 * fields of ServerSettings and serves static content from the Admin resource archive. It also
 * registers the admin, download, integration, hub, document, fingerprint and price-checker
 * handlers on top of the routes the base HttpServerHost provides. The host is always enabled,
 * whatever the settings say.
 */
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Server.HttpServer.Impl;

public class AdminServerHost(IObjectPersister<ServerSettings> settingsStore, IZipExtractor extractor, ISystemEnvironment environment, IHttpHandlerFactory factory, IHttpServerPermissionConfigurator permissionConfigurator, LicenseContainer licenseContainer) : HttpServerHost(settingsStore, extractor, environment, factory, permissionConfigurator, licenseContainer)
{
    /// <summary>
    /// Each Add returns the table, so the chain registers every handler type against its path
    /// prefix in one expression. Moving a handler here changes which URL reaches it.
    /// </summary>
    protected override void AddAdditionalRoutes(RouteTable routes)
    {
        // AddTicketPaymentHttpHandler is registered below under "/api/tickets/add-payment/". Any
        // route change must be matched by the integration clients that post payments.
        routes.Add<AuthHttpHandler>("/auth/")
            .Add<AuthBusHttpHandler>("/bus/")
            .Add<ResellerAdminScriptHttpHandler>("/reseller/")
            .Add<InstallationTypeHttpHandler>("/installation-type/")

            // Downloads
            .Add<DownloadBackupHttpHandler>("/download/backup")
            .Add<EscPosDocumentHandler>("/download/print-data")
            .Add<DownloadUpdaterHttpHandler>("/download/updater")

            // Admin
            .Add<PrintHttpHandler>("/api/print/")
            .Add<ImportHttpHandler>("/api/import/")
            .Add<ProcessDocumentsHttpHandler>("/api/doc/processed")
            .Add<CustomQueryHttpHandler>("/api/custom-query")

            // IntegrationServices
            .Add<ExportAllHttpHandler>("/api/export/")
            .Add<ExportOpenedTicketsHttpHandler>("/api/export/tickets")
            .Add<AddTicketPaymentHttpHandler>("/api/tickets/add-payment/")
            .Add<CreateDeliveryNoteHttpHandler>("/api/tickets/create-delivery-note/")
            .Add<ExportProductImagesHttpHandler>("/api/export-master/product-images/")
            .Add<ExportMasterHttpHandler>("/api/export-master/")

            // Hub
            .Add<GenerateWorkplaceDataHttpHandler>("/api/hub/generate-data/")

            // Documents
            .Add<GetDocumentByGlobalIdHttpHandler>("/api/document/")

            // Fingerprint
            .Add<FingerprintHttpHandler>("/register/fingerprint/")

            // Price checker
            .Add<PriceCheckerHttpHandler>("/price-checker/");
    }

    protected override string ResourceFile => "Resources.Admin.zip";
    protected override int GetHttpPort(ServerSettings settings) => settings.HttpAdminPort;
    protected override string GetWebRoot(ServerSettings settings) => settings.HttpAdminRoot;
    /// <summary>
    /// The admin server has no enable switch, unlike hosts that read IsEnabled from settings.
    /// </summary>
    protected override bool IsEnabled(ServerSettings settings) => true;
    /// <summary>
    /// SSL is optional and follows EnableHttpAdminSSL; the port and root come from HttpAdminPort
    /// and HttpAdminRoot.
    /// </summary>
    protected override bool GetRequireSSL(ServerSettings settings) => settings.EnableHttpAdminSSL;
}

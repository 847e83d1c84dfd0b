/*
 * Checks server settings for enabled modules whose required values are missing or invalid. Every
 * problem goes into one Notification, keyed by the property name it concerns. Validate runs each
 * module check in turn and none stops early, so one call can report several errors at once. Most
 * checks apply only when their module is enabled, and several are skipped on Standalone
 * installations. Only the integration folder check touches the file system.
 */
using CALVILIO.Common.System;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    public class ModuleActivationValidator : IModuleActivationValidator
    {
        private readonly IFileSystem fileSystem;

        public ModuleActivationValidator(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// An empty Notification means every check passed.
        /// </summary>
        public Notification Validate(ServerSettings entity)
        {
            var result = new Notification();
            ValidateSmartphoneModule(entity, result);
            ValidateKitchenDisplaysModule(entity, result);
            ValidateIntegrationServices(entity, result);
            ValidateCoverManagerModule(entity, result);
            ValidateSpotlinkerModule(entity, result);
            ValidateGStockModule(entity, result);
            ValidateTraceabilityModule(entity, result);
            ValidateScaleSystemModule(entity, result);
            return result;
        }

        private void ValidateScaleSystemModule(ServerSettings entity, Notification notification)
        {
            // The working folder is always required here. The exporter path is required only for
            // the TableExported scale type, so with another scale type an empty exporter path
            // passes.
            if (entity.EnableScaleSystemModule && entity.InstallationType != InstallationType.Standalone)
            {
                if (string.IsNullOrEmpty(entity.ScaleSystemWorkingFolder))
                {
                    notification.AddMessage("ScaleSystemWorkingFolder", Localize.Text(Res.Msg.MSG_SCALE_SYSTEM_WORKING_FOLDER_CANNOT_BE_EMPTY));
                }

                //ESCALES DE TABLA EXPORTADA
                if (string.IsNullOrEmpty(entity.ScaleSystemExporterPath) && entity.ScaleType == CALVILIO.POS.Common.Restaurant.ScaleType.TableExported)
                {
                    notification.AddMessage("ScaleSystemExporterPath", Localize.Text(Res.Msg.MSG_SCALE_SYSTEM_EXPORTER_PATH_CANNOT_BE_EMPTY));
                }
            }
        }

        /// <summary>
        /// Traceability requires the stock module except on Server installations, where this check
        /// is skipped. For example, traceability on, stock off and Standalone adds an error under
        /// EnableTraceabilityModule.
        /// </summary>
        private void ValidateTraceabilityModule(ServerSettings entity, Notification notification)
        {
            // Si la trazabilidad está activada, entonces el módulo de stock tiene que estar activado.
            if (entity.EnableTraceabilityModule && !entity.EnableStockModule && entity.InstallationType != InstallationType.Server)
            {
                notification.AddMessage("EnableTraceabilityModule", Localize.Text(Res.Msg.MSG_STOCK_MODULE_MUST_BE_ACTIVATED));
            }
        }

        private void ValidateCoverManagerModule(ServerSettings entity, Notification notification)
        {
            // The restaurant and the API key are checked separately, so both missing yields two
            // messages.
            if (entity.EnableCoverManagerReservationModule && entity.InstallationType != InstallationType.Standalone)
            {
                if (string.IsNullOrEmpty(entity.CoverManagerRestaurant))
                {
                    notification.AddMessage("CoverManagerRestaurant", Localize.Text(Res.Msg.MSG_COVERMANAGER_RESTAURANT_MUST_NOT_BE_EMPTY));
                }

                if (string.IsNullOrEmpty(entity.CoverManagerApiKey))
                {
                    notification.AddMessage("CoverManagerApiKey", Localize.Text(Res.Msg.MSG_COVERMANAGER_APIKEY_MUST_NOT_BE_EMPTY));
                }
            }
        }

        private void ValidateSpotlinkerModule(ServerSettings entity, Notification notification)
        {
            // Si el módulo se activado comprobar si el Spotlinker API Token está vacio
            if (entity.EnableSpotlinkerReservationModule && entity.InstallationType != InstallationType.Standalone)
            {
                if (string.IsNullOrEmpty(entity.SpotlinkerApiToken))
                {
                    notification.AddMessage("SpotlinkerApiToken", Localize.Text(Res.Msg.MSG_VALUE_REQUIRED));
                }
            }
        }

        /// <summary>
        /// Unlike CoverManager and Spotlinker, this check runs whatever the installation type is.
        /// </summary>
        private void ValidateGStockModule(ServerSettings entity, Notification notification)
        {
            // Si el módulo está activado comprobar si las credenciales están vacías
            if (entity.EnableGStockModule)
            {
                if (string.IsNullOrEmpty(entity.GStockClientId))
                {
                    notification.AddMessage("GStockClientId", Localize.Text(Res.Msg.MSG_VALUE_REQUIRED));
                }

                if (string.IsNullOrEmpty(entity.GStockClientSecret))
                {
                    notification.AddMessage("GStockClientSecret", Localize.Text(Res.Msg.MSG_VALUE_REQUIRED));
                }
            }
        }

        private void ValidateIntegrationServices(ServerSettings entity, Notification notification)
        {
            // Si está el modulo activado...
            if (entity.EnableIntegrationServicesModule)
            {
                // Y la exportación automática está activado y la ruta de exportación no existe muestro un error
                if (entity.EnableIntegrationServicesAutoExport)
                {
                    // An empty or whitespace-only folder, or one that does not exist, each adds a
                    // message under this property.
                    ValidateFolder("IntegrationServicesAutoExportFolder", entity.IntegrationServicesAutoExportFolder, notification);
                }

                // Si la importación automática está activado y la ruta de importación no existe muestro un error
                if (entity.EnableIntegrationServicesAutoImport)
                {
                    ValidateFolder("IntegrationServicesAutoImportFolder", entity.IntegrationServicesAutoImportFolder, notification);
                }

                // Compruebo que no se expore e importe en la misma carpeta
                if (entity.EnableIntegrationServicesAutoExport &&
                    entity.EnableIntegrationServicesAutoImport &&
                    entity.IntegrationServicesAutoExportFolder.Trim().ToLower() == entity.IntegrationServicesAutoImportFolder.Trim().ToLower())
                {
                    // The comparison ignores surrounding spaces and letter case, so " C:\Data" and
                    // "c:\data" count as the same folder. If both folders are blank, this message
                    // is added on top of the two empty-path messages.
                    notification.AddMessage("IntegrationServicesAutoImportFolder", Localize.Text(Res.Msg.MSG_EXPORT_AND_IMPORT_FOLDERS_MUST_BE_DIFFERENT));
                }
            }

            // Si está activada la API HTPP comprobar que haya token
            if (entity.EnableIntegrationServicesModule &&
                entity.EnableIntegrationServicesHttpApi &&
                string.IsNullOrEmpty(entity.IntegrationServicesHttpToken))
            {
                // This sits outside the folder block but repeats the module flag, so a token is
                // required only when both the module and the HTTP API are on.
                notification.AddMessage("IntegrationServicesHttpToken", Localize.Text(Res.Msg.MSG_VALUE_REQUIRED));
            }
        }

        private static void ValidateKitchenDisplaysModule(ServerSettings entity, Notification notification)
        {
            if (entity.EnableHttpKitchenDisplayModule)
            {
                // Valid TCP ports run from 1 to 65535, so 0 or 70000 would be rejected here.
                if (entity.HttpKitchenDisplayPort < 1 || entity.HttpKitchenDisplayPort > 65535)
                {
                    notification.AddMessage("HttpKitchenDisplayPort", Localize.Text(Res.Msg.MSG_IP_PORT_MUST_BE_IN_RANGE));
                }
            }
        }

        private static void ValidateSmartphoneModule(ServerSettings entity, Notification notification)
        {
            // Standalone installations skip the HttpPort range check entirely.
            if (entity.InstallationType == InstallationType.Standalone)
                return;

            if (entity.HttpPort < 1 || entity.HttpPort > 65535)
            {
                notification.AddMessage("HttpPort", Localize.Text(Res.Msg.MSG_IP_PORT_MUST_BE_IN_RANGE));
            }
        }

        private void ValidateFolder(string propertyName, string folder, Notification notification)
        {
            // Trimming makes a whitespace-only path count as empty. Returning early avoids an
            // existence check on a blank path, so each folder gets at most one message.
            if (folder.Trim().Length == 0)
            {
                notification.AddMessage(propertyName, Localize.Text(Res.Msg.MSG_PATH_CANNOT_BE_EMPTY));
                return;
            }
            else if (!fileSystem.ExistsFolder(folder))
            {
                notification.AddMessage(propertyName, Localize.Text(Res.Msg.MSG_PATH_MUST_EXIST));
            }
        }
    }
}

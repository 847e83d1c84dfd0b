using System;

using System.IO;
using System.Reflection;

using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.System.Impl;

namespace CALVILIO.POS.Infrastructure.Configuration.Impl
{
    /// <summary>
    ///     Persistidor de configuración del servidor
    /// </summary>
    public class ServerSettingsStore : ObjectPersister<ServerSettings>
    {
        /// <summary>
        ///     Obtiene la ruta al archivo de configuración por defecto
        /// </summary>
        public static String DefaultSettingsFile
        {
            // The file is looked up beside the executing assembly, not the working directory, so
            // the service finds it however it is launched.
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "server.settings.xml"); }
        }

        /// <summary>
        ///     Constructor para un objeto de la clase ServerSettingsStore
        /// </summary>
        public ServerSettingsStore() : this(DefaultSettingsFile)
        {
        }

        /// <summary>
        ///     Constructor para un objeto de la clase ServerSettingsStore
        /// </summary>
        /// <param name="settingsFile">Fichero de configuración</param>
        public ServerSettingsStore(String settingsFile) : base(settingsFile)
        {
        }

        /// <summary>
        ///     Reescribe el método estándar de carga de configuración de servidor para adecuarlo al tipo de instalación
        /// </summary>
        /// <returns></returns>
        public override ServerSettings Load()
        {
            var settings = base.Load();

            // Settings coming back from the base loader are overridden here, so whatever the file
            // says for these flags never reaches callers for hub or branch installations.
            switch (settings.InstallationType)
            {
                case InstallationType.Standalone:
                {
                    return settings;
                }
                case InstallationType.Hub:
                {
                    // A hub always serves kitchen displays and never runs loyalty integration; the
                    // loyalty URLs are blanked so the summary log prints none.
                    settings.EnableHttpKitchenDisplayModule = true;
                    settings.EnableIntegrationServicesLoyalty = false;
                    settings.LoyaltyProgramMemberUrl = string.Empty;
                    settings.LoyaltyProgramSubmitUrl = string.Empty;
                    return settings;
                }
                
                // Every type other than Standalone and Hub, including HubClient, loses the stock,
                // CCTV, GStock, SmartMenu and TicketBAI modules regardless of the file.
                default:
                {
                    settings.EnableStockModule = false;
                    settings.EnableCctvModule = false;
                    settings.EnableGStockModule = false;
                    settings.EnableSmartMenuModule = false;
                    settings.EnableTicketBAIModule = false;
                    return settings;    
                }
            }
        }
    }
}

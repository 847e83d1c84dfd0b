/*
 * Decides, for a Castle Windsor container, whether each module-dependent service resolves to its
 * real component or to a placeholder whose class name starts with "Null", based on server settings
 * loaded once when the selector is built. The constructor loads the settings, looks up service
 * types by assembly-qualified name, maps each type to a predicate over those settings, and writes
 * one log4net Info entry summarising every module. At resolution time Windsor asks
 * HasOpinionAbout; for mapped services, SelectHandler evaluates the predicate and picks a handler
 * from the registered ones by implementation class name. The remaining private methods only build
 * the text of that startup log entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Castle.MicroKernel;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.GStock;
using CALVILIO.POS.Infrastructure.System;

using log4net;

using CALVILIO.POS.Common;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.CastleHandlerSelectors
{
    /// <summary>
    /// Clase responsable de seleccionar los componentes que debe activar Castle según los módulos activos
    /// </summary>
    public class ComponentByActiveModuleSelector : IHandlerSelector
    {
        /// <summary>
        /// Maps each module-dependent service to a predicate deciding whether the real component or
        /// its Null implementation is resolved.
        /// </summary>
        private readonly Dictionary<Type, Func<Boolean>> serviceToModule;

        /// <summary>
        /// Neither dependency is stored: the settings are captured by the predicates and the log is
        /// used once for the summary, so a failure in Load or in building the log text stops the
        /// selector from being created.
        /// </summary>
        public ComponentByActiveModuleSelector(IObjectPersister<ServerSettings> settingsStore, ILog log)
        {
            #region obtener los tipos (para evitar dependencias)

            // Settings are read once, at construction; the predicates capture this instance, so
            // later changes to the settings file need a new selector.
            ServerSettings settings = settingsStore.Load();

            // Types are resolved by name so this assembly need not reference the server assembly.
            // Type.GetType returns null when the type cannot be found.
            Type emailingManagerType = Type.GetType("CALVILIO.POS.Server.Services.IEmailingManager, AgoraServer");
            // Each lookup pairs a full namespace-qualified type name with the simple name of the
            // assembly that holds it; a typo in either part yields null rather than an exception.
            Type stockManagerType = Type.GetType("CALVILIO.POS.Server.Services.IStockService, AgoraServer");
            // This manager and the message notification DAO share one predicate: they are active
            // only for hub-client or standalone installations, whatever the module flags say.
            Type myAgoraManagerType = Type.GetType("CALVILIO.POS.Server.Services.IMyAgoraManager, AgoraServer");
            Type integrationServicesAutoImportManager = Type.GetType("CALVILIO.POS.Server.Services.IIntegrationServicesAutoImportManager, AgoraServer");
            Type priceListManagerType = Type.GetType("CALVILIO.POS.Server.Services.IPriceListManager, AgoraServer");
            Type xmlIntegrationService = Type.GetType("CALVILIO.POS.Server.IntegrationServices.IXmlIntegrationService, AgoraServer");
            Type loyaltyServiceType = Type.GetType("CALVILIO.POS.Server.Services.ILoyaltyService, AgoraServer");
            Type loyaltyApiType = Type.GetType("CALVILIO.POS.Server.Services.ILoyaltyAPI, AgoraServer");
            Type typeDocumentExternalInfoAPI = Type.GetType("CALVILIO.POS.Server.Services.IDocumentExternalInfoAPI, AgoraServer");
            Type typeDocumentExternalInfoService = Type.GetType("CALVILIO.POS.Server.Services.IDocumentExternalInfoService, AgoraServer");
            Type messageNotificationDAOType = Type.GetType("CALVILIO.POS.Server.Services.IMessageNotificationDAO, AgoraServer");
            // This one is referenced directly because it lives in an assembly already referenced
            // here.
            Type kitchenDisplayRepositoryType = typeof (IKitchenDisplayRepository);
            Type preparationDAOType = Type.GetType("CALVILIO.POS.Server.Services.IPreparationDAO, AgoraServer");
            // Domain-assembly interfaces are also looked up by string here, although other domain
            // interfaces such as IMovementDAO and ILotRepository are referenced with typeof
            // directly in the map.
            Type onlineReservationRepositoryType = Type.GetType("CALVILIO.POS.Domain.Repositories.IOnlineReservationRepository, CALVILIO.POS.Domain");
            
            // The repository, service and manager for online reservations share one condition: any
            // reservation type other than None turns all three on.
            Type onlineReservationService =
                Type.GetType("CALVILIO.POS.Domain.Services.IOnlineReservationService, CALVILIO.POS.Domain");

            Type onlineReservationManager = Type.GetType("CALVILIO.POS.Server.Services.IOnlineReservationManager, AgoraServer");

            Type gStockUploadManagerType = Type.GetType("CALVILIO.POS.Server.Services.IGStockUploadManager, AgoraServer");
            // This interface is looked up by string even though its namespace is imported at the
            // top of the file.
            Type gStockUploadQueueType = Type.GetType("CALVILIO.POS.Infrastructure.GStock.IGStockUploadQueue, CALVILIO.POS.Infrastructure");
            Type paymentManagerType = Type.GetType("CALVILIO.POS.Server.Services.ITablePaymentManager, AgoraServer");

            // Types looked up from here to the end of the region each map to a single module flag
            // in the dictionary below.
            Type ticketBaiManagerType = Type.GetType("CALVILIO.POS.Server.TBAI.ITicketBAISystemManager, AgoraServer");

            Type takeOutService = Type.GetType("CALVILIO.POS.Domain.Services.ITakeOutPreparationService, CALVILIO.POS.Domain");

            Type takeOutNotificationManager = Type.GetType("CALVILIO.POS.Server.Services.ITakeOutNotificationService, AgoraServer");

            Type scaleBarcodeProcessor = Type.GetType("CALVILIO.POS.Server.ScaleSystem.IScaleSystemBarcodeProcessor, AgoraServer");

            Type scaleManager = Type.GetType("CALVILIO.POS.Server.ScaleSystem.IScaleSystemManager, AgoraServer");

            #endregion

            // Any Type.GetType above that returned null would become a null key, and Dictionary
            // throws on null keys, so every listed type must be loadable at construction.
            this.serviceToModule =
                new Dictionary<Type, Func<Boolean>>
                {
                    // ----- Stocks
                    
                    { typeof(IMovementDAO), () => settings.EnableStockModule },
                    { typeof(IMovementFactory), () => settings.EnableStockModule },
                    { stockManagerType, () => settings.EnableStockModule },

                    // ----- Emailing
                    
                    { emailingManagerType, () => settings.EnableEmailingModule },
                    { messageNotificationDAOType, () => settings.InstallationType == InstallationType.HubClient || settings.InstallationType == InstallationType.Standalone },

                    // ----- MyAgora
                    
                    { myAgoraManagerType, () => settings.InstallationType == InstallationType.HubClient || settings.InstallationType == InstallationType.Standalone },

                    // ----- Programador de Tarifas
                    { priceListManagerType, () => settings.EnablePriceListSchedulerModule },

                    // ----- Servicios Integración
                    
                    { xmlIntegrationService, () => settings.EnableIntegrationServicesModule },

                    // ----- Servicios Delivery
                    { takeOutService, () => settings.EnableDeliveryModule },
                    { takeOutNotificationManager, () => settings.EnableDeliveryModule },

                    // ----- Monitor de Cocina HTTP
                    
                    { kitchenDisplayRepositoryType, () => settings.EnableHttpKitchenDisplayModule },       
                    { preparationDAOType, () => settings.EnableHttpKitchenDisplayModule },       
 
                    // ----- Servicios Integración: AutoImport

                    { integrationServicesAutoImportManager, () => settings.EnableIntegrationServicesModule && settings.EnableIntegrationServicesAutoImport },
                    
                    // ----- Servicios Integración: Loyalty Service
                    
                    { loyaltyApiType, () => settings.EnableIntegrationServicesModule && settings.EnableIntegrationServicesLoyalty},
                    { loyaltyServiceType, () => settings.EnableIntegrationServicesModule && settings.EnableIntegrationServicesLoyalty},

                    // ----- Services Online Reservation

                    { onlineReservationRepositoryType, () => settings.OnlineReservationType != OnlineReservationType.None },
                    { onlineReservationService, () => settings.OnlineReservationType != OnlineReservationType.None },
                    { onlineReservationManager, () => settings.OnlineReservationType != OnlineReservationType.None },                    

                    // ----- Pasarela de pago

                    { paymentManagerType, () => settings.EnableTablePaymentModule },

                    // ----- GStock
                    
                    { gStockUploadManagerType, () => settings.EnableGStockModule },
                    { gStockUploadQueueType, () => settings.EnableGStockModule },

                    // ----- TicketBAI
                    
                    { ticketBaiManagerType, () => settings.EnableTicketBAIModule },

                    // ----- TraceabilityModule
                    
                    { typeof(ILotRepository), () => settings.EnableTraceabilityModule },
                    
                    // ----- Otros
                    
                    { scaleBarcodeProcessor, () => settings.EnableScaleSystemModule },
                    { scaleManager, () => settings.EnableScaleSystemModule },

                    // ----- InformacionDocumentoExterna
                    { typeDocumentExternalInfoAPI, () => settings.EnableIntegrationServicesModule && settings.EnableIntegrationServicesDocumentExternalInfo},
                    { typeDocumentExternalInfoService, () => settings.EnableIntegrationServicesModule && settings.EnableIntegrationServicesDocumentExternalInfo}
                };

            // Logeamos el estado de los módulos
            log.Info(GetActiveModuleInformation(settings));
        }

        /// <summary>
        /// Only services listed in the map are handled here; all others go to other selectors or to
        /// Windsor's default.
        /// </summary>
        public Boolean HasOpinionAbout(String key, Type service)
        {
            // Compares types for exact equality, so only a service requested under one of the
            // map's key types gets an opinion; the key argument plays no part in the decision.
            return this.serviceToModule.Keys.Any(x => x == service);
        }

        /// <summary>
        /// Safe to index because Windsor only calls this after HasOpinionAbout returned true for
        /// the same service.
        /// </summary>
        public IHandler SelectHandler(String key, Type service, IHandler[] handlers)
        {
            // The predicate runs on every resolution but reads the settings captured at
            // construction, so for a given selector it always gives the same answer; for example,
            // with EnableStockModule false, every request for IMovementDAO goes to the Null
            // handler.
            if (!this.serviceToModule[service]())
            {
                // Module is off, so the placeholder implementation is chosen even when the real
                // one is also registered.
                return NullHandler(handlers);
            }
            
            // Module is on; given handlers for two classes named X and NullX, this returns the X
            // handler.
            return NotNullHandler(handlers);
        }

        /// <summary>
        /// Relies on naming: the real implementation is the first handler whose class name does not
        /// start with "Null". First throws if every handler is a Null one.
        /// </summary>
        private static IHandler NotNullHandler(IEnumerable<IHandler> handlers)
        {
            // Any implementation class whose name begins with Null counts as a placeholder here.
            // When several non-Null handlers are registered, the first in the array Windsor passes
            // is returned.
            return handlers.First(x => !x.ComponentModel.Implementation.Name.StartsWith("Null"));
        }

        /// <summary>
        /// Each mapped service must also register an implementation whose class name starts with
        /// "Null", otherwise First throws when the module is off.
        /// </summary>
        private static IHandler NullHandler(IEnumerable<IHandler> handlers)
        {
            // When more than one Null implementation is registered, the first in the handlers
            // array wins.
            return handlers.First(x => x.ComponentModel.Implementation.Name.StartsWith("Null"));
        }

        /// <summary>
        /// Builds the startup log text, one bracketed line per module, each optionally followed by
        /// its own details in parentheses.
        /// </summary>
        private String GetActiveModuleInformation(ServerSettings settings)
        {
            var sb = new StringBuilder();
            // Each module entry below begins with CRLF, so every module appears on its own line
            // under this header.
            sb.Append("Módulos de aplicación activos: ");
            // The reservation entry prints the enum member's name rather than Sí/No, followed by
            // provider-specific details from the helper below.
            sb.Append("\r\n[Reservas Online: ").Append(settings.OnlineReservationType).Append("]");
            sb.Append(GetOnlineReservationsModuleSettings(settings));
            sb.Append("\r\n[Compras y Stock: ").Append(settings.EnableStockModule ? "Sí" : "No").Append("]");
            sb.Append("\r\n[Emailing: ").Append(settings.EnableEmailingModule ? "Sí" : "No").Append("]");
            // Prints this settings value as is instead of a Sí/No flag; the selector map decides
            // this area by installation type, not by this value.
            sb.Append("\r\n[MyAgora: ").Append(settings.MyAgoraCenter).Append("]");            
            sb.Append("\r\n[Programador de Tarifas: ").Append(settings.EnablePriceListSchedulerModule ? "Sí" : "No").Append("]");            
            // The CCTV, cash-control and card-processor flags are only logged; none of them has a
            // predicate in the map, so they do not affect handler selection.
            sb.Append("\r\n[CCTV: ").Append(settings.EnableCctvModule ? "Sí" : "No").Append("]");
            sb.Append("\r\n[CashControl: ").Append(settings.EnableCashControlModule ? "Sí" : "No").Append("]");            
            sb.Append("\r\n[Pasarela de Pago: ").Append(settings.EnableCardProcessorModule ? "Sí" : "No").Append("]");
            sb.Append("\r\n[Pago en Mesa: ").Append(settings.EnableTablePaymentModule ? "Sí" : "No").Append("]");
            // Details are appended inside the closing bracket, e.g. with the module on, no
            // auto-import, no auto-export, no loyalty or external-document flags and the HTTP API
            // off, the line reads [Servicios de Integración: Sí (API HTTP: No)].
            sb.Append("\r\n[Servicios de Integración: ").Append(settings.EnableIntegrationServicesModule ? "Sí" : "No").Append(GetIntegrationServicesModuleSettings(settings)).Append("]");
            sb.Append("\r\n[Formatos de Venta: ").Append(settings.EnableSaleFormatsModule ? "Sí" : "No").Append("]");
            // Tablets and smartphones are reported as active for every installation type except
            // Hub.
            sb.Append("\r\n[Tablets y Smartphones: ").Append(settings.InstallationType != InstallationType.Hub ? "Sí" : "No").Append(GetHttpServerModuleSettings(settings)).Append("]");
            // With the module on and, say, port 8985 and root "kds", the line reads [Monitores de
            // Cocina: Sí (Puerto TCP: 8985, Ruta Web: kds)]; with it off only No appears.
            sb.Append("\r\n[Monitores de Cocina: ").Append(settings.EnableHttpKitchenDisplayModule ? "Sí" : "No").Append(GetHttpKitchenDisplayModuleSettings(settings)).Append("]");            
            // No on/off value is printed for the web admin; the entry always shows its port and
            // root.
            sb.Append("\r\n[Administración Web: ").Append(GetHttpAdminModuleSettings(settings)).Append("]");
            sb.Append("\r\n[GStock: ").Append(settings.EnableGStockModule ? "Sí" : "No").Append(GetGStockSettings(settings)).Append("]");
            sb.Append("\r\n[Balanzas Autónomas: ").Append(settings.EnableScaleSystemModule ? "Sí" : "No").Append(GetScaleSystemModuleSetings(settings)).Append("]");
            sb.Append("\r\n[Fichajes: ").Append(settings.EnableAttendanceModule ? "Sí" : "No").Append("]");
            sb.Append("\r\n[SmartMenu: ").Append(settings.EnableSmartMenuModule ? "Sí" : "No").Append("]");
            sb.Append("\r\n[Trazabilidad: ").Append(settings.EnableTraceabilityModule ? "Sí" : "No").Append("]");
            sb.Append("\r\n[Tallas y Colores: ").Append(settings.EnableSizeAndColorModule ? "Sí" : "No").Append("]");
            sb.Append("\r\n[Ticket BAI: ").Append(settings.EnableTicketBAIModule ? "Sí" : "No").Append("]");
            // This entry prints the environment enum's member name instead of a Sí/No flag.
            sb.Append("\r\n[Entorno VERIFACTU: ").Append(settings.VerifactuEnvironment.ToString()).Append("]");
            sb.Append("\r\n[Delivery: ").Append(settings.EnableDeliveryModule ? "Sí" : "No").Append("]");
            // The installation type is shown as its description text, with the hub URL added only
            // for hub clients.
            sb.Append("\r\n[Tipo Instalación: ").Append(settings.InstallationType.GetDescription()).Append(GetInstallationTypeSettings(settings)).Append("]");
            return sb.ToString();
        }

        private String GetInstallationTypeSettings(ServerSettings settings)
        {
            // Only hub-client installations need the hub URL, so every other installation type
            // contributes nothing to the entry.
            if(settings.InstallationType != InstallationType.HubClient)
            {
                return "";
            }

            // For a hub client whose HubUrl is "hub-host", this returns " (URL: hub-host)"; a null
            // HubUrl concatenates as empty, giving " (URL: )".
            return " (URL: " + settings.HubUrl + ")";
        }

        private String GetIntegrationServicesModuleSettings(ServerSettings settings)
        {
            // When the module is off, no details are shown even if sub-flags such as auto-import
            // or loyalty are set.
            if (!settings.EnableIntegrationServicesModule)
            {
                return "";
            }

            var settingsList = new List<String>();

            // Auto-import appears in the log and also gates the auto-import manager in the
            // selector map, provided the module flag is on.
            if (settings.EnableIntegrationServicesAutoImport)
            {
                settingsList.Add("AutoImportar desde: " + settings.IntegrationServicesAutoImportFolder);
            }
            // Auto-export is only logged; it has no predicate in the selector map.
            if (settings.EnableIntegrationServicesAutoExport)
            {
                settingsList.Add("AutoExportar a: " + settings.IntegrationServicesAutoExportFolder);
            }
            // The HTTP API entry is added whenever the module is on, with its value as the text
            // after the colon.
            settingsList.Add(settings.EnableIntegrationServicesHttpApi ? "API HTTP: SÍ" : "API HTTP: No");

            // A loyalty URL is listed only when loyalty is enabled and the URL is non-empty; on a
            // hub both URLs are blanked by the settings store.
            if (settings.EnableIntegrationServicesLoyalty &&
                !String.IsNullOrEmpty(settings.LoyaltyProgramMemberUrl))
            {
                // Loyalty URLs are only logged here; the loyalty services in the map depend on the
                // flags alone, not on these URLs being set.
                settingsList.Add("Url fidelización para validación participantes: " + settings.LoyaltyProgramMemberUrl);
            }
            if (settings.EnableIntegrationServicesLoyalty &&
                !String.IsNullOrEmpty(settings.LoyaltyProgramSubmitUrl))
            {
                settingsList.Add("Url fidelización para envío de facturas: " + settings.LoyaltyProgramSubmitUrl);
            }
            // The module flag is not checked again here because the early return above already
            // covers the case where the module is off.
            if (settings.EnableIntegrationServicesDocumentExternalInfo &&
                !String.IsNullOrEmpty(settings.DocumentExternalInfoSubmitUrl))
            {
                settingsList.Add("Url creación documentos sistemas externos: " + settings.DocumentExternalInfoSubmitUrl);
            }
            // Never true as written, since the HTTP API entry is always added; the check only
            // matters if that line becomes conditional.
            if (settingsList.Count == 0)
            {
                return String.Empty;
            }
            else
            {
                // Entries are joined with commas inside parentheses, e.g. auto-import from folder
                // In with the API off gives " (AutoImportar desde: In, API HTTP: No)".
                return " (" + String.Join(", ", settingsList.ToArray()) + ")";
            }
        }

        private String GetHttpServerModuleSettings(ServerSettings settings)
        {
            // Hub installations get no HTTP server details, matching the No printed for them at
            // the call site.
            if (settings.InstallationType == InstallationType.Hub)
            {
                return "";
            }

            return $" (Puerto TCP: {settings.HttpPort}, Ruta Web: {settings.HttpWebRoot})";
        }

        private String GetHttpKitchenDisplayModuleSettings(ServerSettings settings)
        {
            // Same rule as the other optional modules: details only when the module is on,
            // otherwise an empty suffix.
            if (!settings.EnableHttpKitchenDisplayModule)
            {
                return "";
            }

            return $" (Puerto TCP: {settings.HttpKitchenDisplayPort}, Ruta Web: {settings.HttpKitchenDisplayWebRoot})";
        }

        private String GetHttpAdminModuleSettings(ServerSettings settings)
        {
            // Unconditional, unlike the other helpers: the admin port and root are reported for
            // every installation.
            return $" (Puerto TCP: {settings.HttpAdminPort}, Ruta Web: {settings.HttpAdminRoot})";
        }

        private String GetScaleSystemModuleSetings(ServerSettings settings)
        {
            // With the scale module off, the entry shows only No and no scale type.
            if (!settings.EnableScaleSystemModule)
            {
                return "";
            }

            // The scale type is formatted through string interpolation, so its ToString text
            // appears between the parentheses.
            return $" ({settings.ScaleType})";
        }

        /// <summary>
        /// Secrets appear in the log only as asterisks; null or empty values pass through unchanged
        /// so an unset key stays visibly empty.
        /// </summary>
        private static String MaskSecret(String value)
        {
            // For example, "abc" becomes "****", while "" stays "" and null stays null;
            // AppendFormat renders a null argument as an empty string, so both show nothing after
            // the label.
            return String.IsNullOrEmpty(value) ? value : "****";
        }

        /// <summary>
        /// Any new reservation type must get its own case here, or building the log text throws and
        /// so does the selector's construction.
        /// </summary>
        private String GetOnlineReservationsModuleSettings(ServerSettings settings)
        {
            // Each provider case prints its own fields; secrets go through MaskSecret, while
            // identifiers and base URLs are printed in clear.
            switch (settings.OnlineReservationType)
            {
                case OnlineReservationType.None:
                {
                    // No reservation provider, so the entry holds only the enum name from the
                    // caller.
                    return String.Empty;
                }                
                case OnlineReservationType.CoverManager:
                {
                        var sb = new StringBuilder();
                        // The leading space separates the details from the enum name the caller
                        // has already appended.
                        sb.Append(" ").AppendFormat(
                            "(Restaurant: {0}, ApiKey: {1}, Url: {2})", settings.CoverManagerRestaurant,
                            MaskSecret(settings.CoverManagerApiKey), settings.CoverManagerBaseUrl);
                    return sb.ToString();
                }
                case OnlineReservationType.Spotlinker:
                {
                    var sb = new StringBuilder();
                    sb.Append(" ").AppendFormat(
                            "(ApiToken: {0}, Url: {1})",                            
                            MaskSecret(settings.SpotlinkerApiToken), settings.SpotlinkerBaseUrl);
                    return sb.ToString();
                }
                case OnlineReservationType.Eveve:
                {
                    var sb = new StringBuilder();
                    // This provider has no secret field to mask; its local id is printed under the
                    // Restaurant label.
                    sb.Append(" ").AppendFormat(
                        "(Restaurant: {0}, Url: {1})", settings.EveveLocalId, settings.EveveBaseUrl);
                    return sb.ToString();
                }
                case OnlineReservationType.Restoo:
                {
                    var sb = new StringBuilder();
                    // The API key is printed under the ApiToken label, masked like the other
                    // secrets.
                    sb.Append(" ").AppendFormat(
                       "(ApiToken: {0}, Url: {1})", MaskSecret(settings.RestooApiKey), settings.RestooBaseUrl);
                    return sb.ToString();
                }
                case OnlineReservationType.Custom:
                {
                    var sb = new StringBuilder();
                    sb.Append(" ").AppendFormat(
                        "(ApiToken: {0}, Url: {1})", MaskSecret(settings.CustomReservationApiKey),
                        settings.CustomReservationBaseUrl);
                    return sb.ToString();
                }
                case OnlineReservationType.SevenRooms:
                {
                    var sb = new StringBuilder();
                    // Client id and venue id stay readable; only the client secret is masked.
                    sb.Append(" ").AppendFormat(
                        "(ClientId: {0}, ClientSecret: {1}, VenueId: {2}, Url: {3})",
                        settings.SevenRoomsClientId,
                        MaskSecret(settings.SevenRoomsClientSecret),                        
                        settings.SevenRoomsVenueId,
                        settings.SevenRoomsBaseUrl);
                    return sb.ToString();
                }
                default:
                {
                    // Values outside the cases above, including an integer cast to the enum that
                    // matches no member, reach this branch.
                    throw new ArgumentException("El tipo de reservas online {0} no es válido".F(settings.OnlineReservationType));
                }
            }
        }

        private String GetGStockSettings(ServerSettings settings)
        {
            // With the module off, the GStock entry shows only No.
            if (!settings.EnableGStockModule)
            {
                return String.Empty;                    
            }
            var sb = new StringBuilder();
            // The client id is printed in clear, unlike the masked keys in the reservation
            // details.
            sb.AppendFormat(" (BaseUrl: {0}, ClientId: {1})", settings.GStockBaseUrl, settings.GStockClientId);
            return sb.ToString();
        }        
    }
}

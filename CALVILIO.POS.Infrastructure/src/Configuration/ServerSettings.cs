/*
 * Holds the server's persisted configuration: module switches, ports and web roots for three HTTP
 * servers, the backup schedule, the hub connection and settings for external services, with
 * defaults set in the constructor. Members that XML serialization cannot carry directly are marked
 * XmlIgnore. The backup hours travel as a comma-separated string, and the online reservation
 * choice is derived from six stored flags. Service addresses are built on read from the center
 * base addresses. GetEnabledModules turns the flags into module names, and
 * GetEnabledModulesRequiredInClient narrows those to the names that clients also need.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using CALVILIO.POS.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;
using System.Xml.Serialization;
using System.Reflection;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.Configuration
{
    public class ServerSettings
    {
        /// <summary>
        /// A const is not an instance member, so serialization never writes or reads it.
        /// </summary>
        public const string WINDOWS_SERVICE_NAME = "Ágora";

        public ServerSettings()
        {
            // The center bases have no trailing slash, and the address properties further down
            // append paths that start with "/" to them.
            AgoraCenter = "http://center.example:88";
            MyAgoraCenter = "http://portal.example";
            SmartMenuCenter = "https://menu.example";
            AgoraPaymentsCenter = "https://payments.example";
            CALVILIOUpdateCenter = "https://update.example";
            SmartMenuPaymentEnvironment = SmartMenuPaymentEnvironment.Test;
            SmartMenuPaymentPort = 9091;
            // Backup
            AutoCreateBackup = true;
            EnableStockModule = false;
            // The default backup folder is a Backups folder beside the executing assembly, so it
            // moves with the install location.
            BackupFolder = DefaultBackupFolder;
            MaxRollBackupsNumber = 7;
            // This is an empty array, not null, so reading BackupFixedHoursAsString on a new
            // instance works; Select would throw on a null array.
            BackupFixedHours = new TimeSpan[]{};
            EnableEmailingModule = false;
            // InstallationType is set again further down to the same value; both leave a new
            // instance as Standalone.
            InstallationType = POS.Common.InstallationType.Standalone;
            // Integration Services Module
            EnableIntegrationServicesModule = false;
            EnableIntegrationServicesAutoExport = false;
            IntegrationServicesAutoExportFolder = string.Empty;
            EnableIntegrationServicesAutoImport = false;
            IntegrationServicesAutoImportFolder = string.Empty;
            IntregrationServicesIncludeDatetimePrefix = false;
            EnableIntegrationServicesHttpApi = false;
            IntegrationServicesHttpToken = string.Empty;
            EnableIntegrationServicesLoyalty = false;
            LoyaltyProgramMemberUrl = string.Empty;
            LoyaltyProgramSubmitUrl = string.Empty;
            EnableIntegrationServicesDocumentExternalInfo = false;
            DocumentExternalInfoSubmitUrl = string.Empty;
            DocumentExternalInfoSubmitInvoices = true;
            DocumentExternalInfoSubmitDeliveryNotes = false;
            DocumentExternalInfoSubmitSalesOrders = false;
            // Smart Menu
            EnableSmartMenuModule = false;
            // Cash control
            EnableCashControlModule = false;
            // Price lists
            EnablePriceListSchedulerModule = false;
            // Sequential Sales formats
            EnableSaleFormatsModule = false;
            // Http KDS
            EnableHttpKitchenDisplayModule = false;
            // HTML5
            UseDemoAsLite = false;
            // The three web servers default to consecutive ports: 8982 for the POS app, 8983 for
            // kitchen displays and 8984 for admin. The first and last match the PosSettings
            // defaults.
            HttpPort = 8982;
            // Web roots default to folders beside the executing assembly, found through
            // DefaultFolder.
            HttpWebRoot = Path.Combine(DefaultFolder, "pos-root");
            EnableHttpServerSSL = false;
            // HTML5 KDS
            HttpKitchenDisplayPort = 8983;
            HttpKitchenDisplayWebRoot = Path.Combine(DefaultFolder, "kds-root");
            EnableHttpKitchenDisplaySSL = false;
            // HTML5 Admin
            HttpAdminPort = 8984;
            HttpAdminRoot = Path.Combine(DefaultFolder, "admin-root");
            EnableHttpAdminSSL = false;

            // HUB
            HubUrl = "";
            HubConnectionToken = "";
            // The hub interval defaults to one minute, as does the TicketBAI interval further
            // down.
            HubConnectIntervalInSeconds = 60;
            InstallationType = POS.Common.InstallationType.Standalone;
            EnableCardProcessorModule = false;
            // Table Payment
            EnableTablePaymentModule = false;
            // Cover Manager
            EnableCoverManagerReservationModule = false;
            CoverManagerApiKey = "";
            CoverManagerRestaurant = "";
            CoverManagerBaseUrl = "https://www.covermanager.com/api";
            // Spotlinker
            EnableSpotlinkerReservationModule = false;
            SpotlinkerApiToken = "";
            SpotlinkerBaseUrl = "https://api.spotlinker.com";
            // Eveve
            EnableEveveReservationModule = false;
            EveveLocalId = "";
            EveveClientId = "";
            EveveClientSecret = "";
            EveveProvisionKey = "";
            EveveUser = "";
            EveveBaseUrl = "https://uk1.eveve.com/tms/v2";
            // Restoo
            EnableRestooReservationModule = false;
            RestooBaseUrl = "https://api.myrestoo.net/api/custom/agora";
            RestooApiKey = "";
            // GStock
            GStockBaseUrl = "https://interface.g-stock.net";
            GStockClientId = "";
            GStockClientSecret = "";
            // Attendance
            EnableAttendanceModule = false;
            // TicketBAI
            EnableTicketBAIModule = false;
            // Both tax reporting environments start at None with an empty service address.
            TicketBAIConnectIntervalInSeconds = 60;
            TicketBAIEnvironment = TicketBAIEnvironment.None;
            TicketBAIServiceUrl = "";
            // Verifactu
            VerifactuEnvironment = VerifactuEnvironment.None;
            VerifactuServiceUrl = "";
            //Delivery
            EnableDeliveryModule = false;
            // Increases the number of thread running when the ThreadPool executes tasks
            ThreadPoolMinWorkerThreads = null;
            ThreadPoolMinCompletionThreads = null;
            // This is one of the few switches that a new instance has turned on.
            EnablePosConnectionCheck = true;
            // Scale System
            EnableScaleSystemModule = false;
            ScaleSystemWorkingFolder = "";
            ScaleSystemExporterPath = "";
            ScaleSystemDibalUsePCScale = false;
            ScaleType = ScaleType.Dibal;
            // Size And Color
            EnableSizeAndColorModule = false;
            // SevenRooms
            EnableSevenRoomsReservationModule = false;
            // SevenRoomsPosId gets a fixed non-empty default, unlike the empty credentials around
            // it.
            SevenRoomsBaseUrl = "https://api.sevenrooms.com/2_2";
            SevenRoomsPosId = "agora";
            SevenRoomsClientId = "";
            SevenRoomsClientSecret = "";
            SevenRoomsVenueId = "";
        }

        public bool ScaleSystemDibalUsePCScale { get; set; }
        public string ScaleSystemExporterPath { get; set; }
        public string ScaleSystemWorkingFolder { get; set; }
        public bool EnableScaleSystemModule { get; set; }
        public ScaleType ScaleType { get; set; }
        public bool EnableIntegrationServicesLoyalty { get; set; }
        public bool EnableIntegrationServicesDocumentExternalInfo { get; set; }
        public InstallationType InstallationType { get; set; }
        public bool IntregrationServicesIncludeDatetimePrefix { get; set; }
        public string HubUrl { get; set; }

        public bool EnablePosConnectionCheck { get; set; }

        public string LocalAdminBusUrl => $"http{(EnableHttpAdminSSL ? "s" : string.Empty)}://127.0.0.1:{HttpAdminPort}/bus";

        public string HubBusUrl
        {
            get
            {
                // An empty or null HubUrl yields an empty string before any Uri is built. A
                // non-empty HubUrl that is not an absolute URI still makes the Uri constructor
                // throw UriFormatException.
                if (string.IsNullOrEmpty(HubUrl))
                {
                    return "";
                }

                return new Uri(new Uri(HubUrl), "/bus/").ToString();
            }
        }

        public string HubClientUpdaterUrl
        {
            get
            {
                if (string.IsNullOrEmpty(HubUrl))
                {
                    return "";
                }

                // Uses the same root-relative resolution, so only the scheme, host and port of
                // HubUrl are kept.
                return new Uri(new Uri(HubUrl), "/download/updater").ToString();
            }
        }

        public int? ThreadPoolMinWorkerThreads { get; set; }
        public int? ThreadPoolMinCompletionThreads { get; set; }

        public int HubConnectIntervalInSeconds { get; set; }
        public string HubConnectionToken { get; set; }

        // Backups
        public string BackupFolder { get; set; }
        public int MaxRollBackupsNumber { get; set; }
        public bool AutoCreateBackup { get; set; }
        public int TicketBAIConnectIntervalInSeconds { get; set; }

        /// <summary>
        /// This is hidden from XML, and its value is carried by BackupFixedHoursAsString instead.
        /// </summary>
        [XmlIgnore]
        public TimeSpan[] BackupFixedHours { get; set; }

        public string BackupFixedHoursAsString
        {
            get
            {
                // Each time is added to today's midnight only so it can be formatted as HH:mm. For
                // example, 2h30m and 14h give "02:30,14:00". A span of a day or more wraps around,
                // so 25h prints as "01:00".
                return string.Join(",", this.BackupFixedHours.Select(x =>
                {
                    var today = DateTime.Today;
                    today = today.Add(x);
                    return today.ToString("HH:mm", global::System.Globalization.CultureInfo.InvariantCulture);
                }).ToArray());
            }
            set
            {
                // Both ";" and "," are accepted as separators and empty pieces are dropped, so
                // "02:30;14:00," gives two times, while the getter writes only commas. A piece not
                // exactly in HH:mm, such as " 14:00" with a space, makes ParseExact throw
                // FormatException, and a null value throws on Split.
                this.BackupFixedHours = value.Split(";,".ToCharArray(),
                    StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => DateTime
                        .ParseExact(x, "HH:mm", global::System.Globalization.CultureInfo.InvariantCulture).TimeOfDay)
                    .ToArray();
            }
        }

        // stock
        public bool EnableStockModule { get; set; }

        public string AgoraCenter { get; set; }
        public string MyAgoraCenter { get; set; }
        public string CALVILIOUpdateCenter { get; set; }
        public string SmartMenuCenter { get; set; }
        /// <summary>
        /// Address of the control server that the Zapper account and operations are sent to.
        /// </summary>
        public string ZapperControlUrl { get; set; }
        /// <summary>
        /// The Zapper settings, the SMTP settings, EmailAddress and the Cctv, Traceability, GStock,
        /// MyAgora, Appointments and custom reservation flags get no value in the constructor. So
        /// these strings start null, SmtpPort starts at 0 and these flags start false.
        /// </summary>
        public bool EnableZapperModule { get; set; }
        public string ZapperApiUrl { get; set; }
        public string ZapperMerchandId { get; set; }
        public string ZapperSiteId { get; set; }
        public int SmartMenuPaymentPort { get; set; }
        public SmartMenuPaymentEnvironment SmartMenuPaymentEnvironment { get; set; }
        public bool EnableEmailingModule { get; set; }
        /// <summary>
        /// The sender address and the SMTP server that the emailing module sends through.
        /// </summary>
        public string EmailAddress { get; set; }
        public string SmtpHost { get; set; }
        public int SmtpPort { get; set; }
        public string SmtpUser { get; set; }
        public string SmtpPassword { get; set; }
        public bool SmtpEnableSsl { get; set; }
        public bool EnableDeliveryModule { get; set; }
        public bool EnableSmartMenuModule { get; set; }
        public bool EnableCashControlModule { get; set; }
        public bool EnablePriceListSchedulerModule { get; set; }
        public bool EnableCctvModule { get; set; }
        public bool EnableTraceabilityModule { get; set; }

        // Integration services...
        public bool EnableIntegrationServicesModule { get; set; }
        public bool EnableIntegrationServicesAutoExport { get; set; }
        public string IntegrationServicesAutoExportFolder { get; set; }
        public bool EnableIntegrationServicesAutoImport { get; set; }
        public string IntegrationServicesAutoImportFolder { get; set; }
        public bool EnableIntegrationServicesHttpApi { get; set; }
        public string IntegrationServicesHttpToken { get; set; }
        public string LoyaltyProgramMemberUrl { get; set; }
        public string LoyaltyProgramSubmitUrl { get; set; }
        public string DocumentExternalInfoSubmitUrl { get; set; }
        public bool DocumentExternalInfoSubmitInvoices { get; set; }
        public bool DocumentExternalInfoSubmitDeliveryNotes { get; set; }
        public bool DocumentExternalInfoSubmitSalesOrders { get; set; }
        // Sales Format and Secuencial Sales
        public bool EnableSaleFormatsModule { get; set; }

        /// <summary>
        /// Each web server pairs a port, a web root and an SSL flag; LocalAdminBusUrl reads only
        /// the admin pair.
        /// </summary>
        public int HttpPort { get; set; }
        public string HttpWebRoot { get; set; }
        public bool EnableHttpServerSSL { get; set; }
        public bool EnableHttpKitchenDisplayModule { get; set; }
        public int HttpKitchenDisplayPort { get; set; }
        public string HttpKitchenDisplayWebRoot { get; set; }
        public bool EnableHttpKitchenDisplaySSL { get; set; }
        public int HttpAdminPort { get; set; }
        public string HttpAdminRoot { get; set; }
        public bool EnableHttpAdminSSL { get; set; }

        /// <summary>
        /// These service addresses are built on every read, so changing AgoraCenter or
        /// MyAgoraCenter moves all of them at once.
        /// </summary>
        public string MyAgoraServiceUrl { get { return MyAgoraCenter + "/service.asmx"; } }
        public string AgoraUpdateUrl { get { return AgoraCenter + "/agora/control.asmx"; } }
        public string SyncStatusUrl { get { return AgoraCenter + "/agora/analytics.asmx"; } }
        public string AgoraActivationUrl { get { return AgoraCenter + "/agora/activate.asmx"; } }

        // Card Processor
        public bool EnableCardProcessorModule { get; set; }
        public bool EnableSizeAndColorModule { get; set; }

        // Older module screens (021 ActivateModulesView) bind these two.
        public bool EnableMyAgoraModule { get; set; }
        public bool EnableAppointmentsModule { get; set; }

        // TablePayment
        public bool EnableTablePaymentModule { get; set; }
        public bool EnableCoverManagerReservationModule { get; set; }
        public string CoverManagerApiKey { get; set; }
        public string CoverManagerRestaurant { get; set; }
        public string CoverManagerBaseUrl { get; set; }

        public bool EnableSpotlinkerReservationModule { get; set; }
        public string SpotlinkerApiToken { get; set; }
        public string SpotlinkerBaseUrl { get; set; }

        public TicketBAIEnvironment TicketBAIEnvironment { get; set; }
        /// <summary>
        /// Address that the TicketBAI records are sent to in place of the territory's service
        /// (empty: the territory's service of the TicketBAI environment).
        /// </summary>
        public string TicketBAIServiceUrl { get; set; }
        public VerifactuEnvironment VerifactuEnvironment { get; set; }
        /// <summary>
        /// Address of the tax agency's Verifactu web service that the records are sent to.
        /// </summary>
        public string VerifactuServiceUrl { get; set; }

        public bool EnableEveveReservationModule { get; set; }
        public string EveveBaseUrl { get; set; }
        public string EveveClientId { get; set; }
        public string EveveClientSecret { get; set; }
        public string EveveProvisionKey { get; set; }
        public string EveveUser { get; set; }
        public string EveveLocalId { get; set; }

        public bool EnableRestooReservationModule { get; set; }
        public string RestooBaseUrl { get; set; }
        public string RestooApiKey { get; set; }

        public bool EnableCustomReservationModule { get; set; }
        public string CustomReservationBaseUrl { get; set; }
        public string CustomReservationApiKey { get; set; }

        // PAGOS CENTER
        public string AgoraPaymentsCenter { get; set; }
        /// <summary>
        /// The payment report addresses are likewise appended to AgoraPaymentsCenter on every read.
        /// </summary>
        public string AgoraPaymentsReportsSalesByDayUrl { get { return AgoraPaymentsCenter + "/api/salesbyday"; } }
        public string AgoraPaymentsReportsTransactionsByDayUrl { get { return AgoraPaymentsCenter + "/api/transactionsbyday"; } }
        public string AgoraPaymentsReportsTransactionByPSPUrl { get { return AgoraPaymentsCenter + "/api/transactionbypsp"; } }

        public bool EnableSevenRoomsReservationModule { get; set; }
        public string SevenRoomsBaseUrl { get; set; }
        public string SevenRoomsClientId { get; set; }
        public string SevenRoomsClientSecret { get; set; }
        public string SevenRoomsVenueId { get; set; }
        public string SevenRoomsPosId { get; set; }

        /// <summary>
        /// This is derived from the six reservation flags and is not serialized, so only the flags
        /// are stored.
        /// </summary>
        [XmlIgnore]
        public OnlineReservationType OnlineReservationType
        {
            get
            {
                // Check.Require is passed whether at most one of the six flags is set, together
                // with a message saying that only one online reservation system may be active at a
                // time. Setting the flags one by one can break this rule, but the setter below
                // cannot.
                Check.Require(
                    new[]
                    {
                        EnableCoverManagerReservationModule,
                        EnableSpotlinkerReservationModule,
                        EnableEveveReservationModule,
                        EnableRestooReservationModule,
                        EnableCustomReservationModule,
                        EnableSevenRoomsReservationModule,
                    }
                        .Count(x => x) <= 1,
                    "No puede estar activado más de un sistema de reserva online a la vez");

                // When at most one flag is set, at most one of these checks matches; with all
                // flags false the result is None.
                if (EnableCoverManagerReservationModule) { return OnlineReservationType.CoverManager; }
                if (EnableSpotlinkerReservationModule) { return OnlineReservationType.Spotlinker; }
                if (EnableEveveReservationModule) { return OnlineReservationType.Eveve; }
                if (EnableRestooReservationModule) { return OnlineReservationType.Restoo; }
                if (EnableCustomReservationModule) { return OnlineReservationType.Custom; }
                if (EnableSevenRoomsReservationModule) { return OnlineReservationType.SevenRooms; }
                return OnlineReservationType.None;
            }
            set
            {
                // Every flag is assigned, so a new value clears all the others and None clears all
                // six. For example, setting Eveve leaves only EnableEveveReservationModule true.
                EnableSpotlinkerReservationModule = value == OnlineReservationType.Spotlinker;
                EnableCoverManagerReservationModule = value == OnlineReservationType.CoverManager;
                EnableEveveReservationModule = value == OnlineReservationType.Eveve;
                EnableRestooReservationModule = value == OnlineReservationType.Restoo;
                EnableCustomReservationModule = value == OnlineReservationType.Custom;
                EnableSevenRoomsReservationModule = value == OnlineReservationType.SevenRooms;
            }
        }

        public bool EnableGStockModule { get; set; }
        public string GStockClientId { get; set; }
        public string GStockClientSecret { get; set; }
        public string GStockBaseUrl { get; set; }
        public bool EnableAttendanceModule { get; set; }
        public bool EnableTicketBAIModule { get; set; }

        public bool UseDemoAsLite { get; set; }

        // Helpers
        private static string DefaultFolder => Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        public static string DefaultBackupFolder => Path.Combine(DefaultFolder, @"Backups");

        /// <summary>
        /// Names are yielded lazily in a fixed order, and each enumeration reads the flags as they
        /// are at that moment. Reading OnlineReservationType here runs its at-most-one check, so a
        /// conflicting set of reservation flags surfaces during enumeration.
        /// </summary>
        public IEnumerable<string> GetEnabledModules()
        {
            if (EnableCashControlModule) { yield return "CashControl"; }
            if (EnableCctvModule) { yield return "CCTV"; }
            if (EnableIntegrationServicesModule) { yield return "IntegrationServices"; }
            if (EnableSaleFormatsModule) { yield return "SaleFormats"; }
            if (EnableHttpKitchenDisplayModule) { yield return "KitchenDisplays"; }
            if (EnableStockModule) { yield return "PurchasesAndStock"; }
            if (EnablePriceListSchedulerModule) { yield return "PriceListScheduler"; }
            if (EnableEmailingModule) { yield return "Emailing"; }
            if (OnlineReservationType != OnlineReservationType.None) { yield return "OnlineReservations"; }
            // Hub and HubClient come from InstallationType, so the Standalone default yields
            // neither.
            if (InstallationType == POS.Common.InstallationType.Hub) { yield return "Hub"; }
            if (InstallationType == POS.Common.InstallationType.HubClient) { yield return "HubClient"; }
            if (EnableCardProcessorModule) { yield return "CardProcessor"; }
            // This is checked separately from EnableCardProcessorModule, so
            // CardProcessorTablePayment can appear without CardProcessor.
            if (EnableTablePaymentModule) { yield return "CardProcessorTablePayment"; }
            if (EnableGStockModule) { yield return "GStock"; }
            if (EnableAttendanceModule) { yield return "Attendance"; }
            if (EnableSmartMenuModule) { yield return "SmartMenu"; }
            if (EnableTraceabilityModule) { yield return "Traceability"; }
            if (EnableTicketBAIModule) { yield return "TicketBAI"; }
            if (EnableDeliveryModule) { yield return "Delivery"; }
            if (EnableScaleSystemModule) { yield return "ScaleSystem"; }
            if (EnableSizeAndColorModule) { yield return "SizingAndColors"; }
        }

        public IEnumerable<string> GetEnabledModulesRequiredInClient()
        {
            // Intersect keeps this list's order and drops names that are not currently enabled.
            // For example, with only Delivery and Emailing on, the result is just Delivery.
            // Emailing, OnlineReservations, Hub and the other names missing from the list never
            // appear.
            return new[]
            {
                "CashControl",
                "CardProcessor",
                "CardProcessorTablePayment",
                "SaleFormats",
                "PriceListScheduler",
                "Traceability",
                "Delivery",
                "ScaleSystem",
                "SizingAndColors",
            }
            .Intersect(GetEnabledModules());
        }

        public string GetSmartMenuUrl(string smartMenuGlobalId)
        {
            // The id is inserted as is, without URL encoding.
            return $"{SmartMenuCenter}/?id={smartMenuGlobalId}";
        }

        /// <summary>
        /// Query parameters follow "?id=" in a fixed order: priceListId when one is given, then
        /// locationCode, then the mode flag. For example, price list 5, location L1 and TableOrder
        /// give ?id=M&amp;priceListId=5&amp;locationCode=L1&amp;enableOrders=1.
        /// </summary>
        public string GetSmartMenuPaymentUrl(string smartMenuGlobalId, string locationCode, DigitalMenuMode mode, int? priceListId)
        {
            var url = GetSmartMenuUrl(smartMenuGlobalId);
            if (priceListId != null) { url += $"&priceListId={priceListId}"; }
            url += $"&locationCode={locationCode}";
            switch (mode)
            {
                case DigitalMenuMode.TableOrder:
                    url = url + "&enableOrders=1";
                    break;
                case DigitalMenuMode.ScanAndPayAndTableOrder:
                    url = url + "&hybridMode=1";
                    break;
                // ScanAndPay and any other mode add no flag.
                default:
                    break;
            }
            return url;
        }

        public string GetSmartMenuScanAndPayUrl(string smartMenuGlobalId, string locationCode)
        {
            // The "#" fragment goes after every query parameter, because text after "#" is not
            // part of the query. The mode is fixed to ScanAndPay, with no price list.
            return $"{GetSmartMenuPaymentUrl(smartMenuGlobalId, locationCode, DigitalMenuMode.ScanAndPay, null)}#/ticket/review/from-direct-link";
        }

        public string GetCreateStandandardInvoiceUrl(string smartMenuGlobalId, string workplaceGlobalId, string ticketGlobalId)
        {
            // workplaceGlobalId is passed as the locationCode parameter, and the ticket id ends
            // the fragment.
            return $"{GetSmartMenuPaymentUrl(smartMenuGlobalId, workplaceGlobalId, DigitalMenuMode.ScanAndPay, null)}#/invoice/create/{ticketGlobalId}";
        }

        public string GetSmartMenuSetDigitalMenuOwnerUrl(string smartMenuGlobalId, string newOwnerMachineId)
        {
            // Both ids are inserted as path segments without encoding, which applies to the
            // workplace address below as well.
            return $"{SmartMenuCenter}/api/digital-menu/{smartMenuGlobalId}/set-owner/{newOwnerMachineId}";
        }

        public string GetSmartMenuSetWorkplaceOwnerUrl(string workplaceGlobalId, string newOwnerMachineId)
        {
            return $"{SmartMenuCenter}/api/workplace/{workplaceGlobalId}/set-owner/{newOwnerMachineId}";
        }
        public string SmartMenuSubmitUrl => $"{SmartMenuCenter}/api/digital-menu";
        public string SmartMenuSubmitPreviewUrl => $"{SmartMenuCenter}/api/digital-menu/preview";
    }
}

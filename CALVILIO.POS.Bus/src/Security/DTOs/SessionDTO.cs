/*
 * Carries everything a client needs after login: the user and point of sale, granted permissions,
 * printing and flow rules, and one switch per optional module or device. The constructor gives
 * every member a defined start value, so a failed login's empty session still reads as all modules
 * off, printing always on and every after-action doing nothing. It only holds data; the code that
 * fills it in sits elsewhere.
 */
namespace CALVILIO.POS.Bus.Security.DTOs
{
    using POS.Common;
    using POS.Common.Ordering;
    using POS.Common.Restaurant;
    using POS.Common.Security;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

    public class SessionDTO
    {
        public SessionDTO()
        {
            UserId = 0;
            UserName = string.Empty;

            // IsTrainingMode is also set again further down; both write false.
            IsTrainingMode = false;

            PosId = 0;
            PosName = string.Empty;
            // Starts with no permissions, as an empty array rather than null.
            Permissions = new Permission[0];
            // Ticket, invoice and delivery note printing all start at WhenPrint.Always.
            TicketWhenPrint = WhenPrint.Always;
            // The only boolean the constructor sets to true; every other flag starts false.
            AllowCashTransactions = true;
            // All after-close, after-print, after-prepare and after-open-cashdrawer actions start
            // as DoNothing.
            AfterCloseTicketAction = FlowAction.DoNothing;
            AfterPrintTicketAction = FlowAction.DoNothing;
            AfterPrepareTicketAction = FlowAction.DoNothing;
            EnableStockModule = false;
            EnableEmailingModule = false;
            EnablePriceListSchedulerModule = false;
            UseAutomaticPreparation = false;
            MakeBalanceOnCloseDay = false;
            EnableCctvModule = false;
            // A fresh object, so DefaultLocation is never null on a new session.
            DefaultLocation = new DefaultLocationInSessionDTO();
            LanguageCode = "";
            ShowLastSaleInLoginView = false;
            ShowLastSaleInSelectLocationView = false;
            EnableSaleFormatsModule = false;
            InvoiceWhenPrint = WhenPrint.Always;
            DeliveryNoteWhenPrint = WhenPrint.Always;
            EnableKitchenDisplayModule = false;
            WarnOnTicketCreatedByOtherUser = false;
            WarnOnTicketInUseByOtherUser = false;
            HasCashdrawer = false;
            IsTrainingMode = false;
            // Guid.Empty stands for no user image.
            UserImageId = Guid.Empty;
            AfterOpenCashdrawerAction = FlowAction.DoNothing;
            IncludeLineCancellationReason = false;
            // A new session assumes a Hub installation until the server sets otherwise.
            InstallationType = InstallationType.Hub;
            EnableAutoCloseSession = false;
            // Zero seconds goes with EnableAutoCloseSession being false.
            SecondsToAutoCloseSession = 0;
            EnableCardProcessorModule = false;
            UseCardProcessor = false;
            UseTablePayment = false;
            EnableOnlineReservationModule = false;
            UseCashControlBlindOpening = false;
            EnableGStockModule = false;
            EnableCardProcessorModule = false;
            EnableCashControlModule = false;
            EnableTablePaymentModule = false;
            EnableAttendanceModule = false;
            EnableSizeAndColorModule = false;
            EnableSmartMenu = false;
            EnableDelivery = false;
            EnableTraceabilityModule = false;
            EnableTicketBAIModule = false;
            IsLite = false;
            EnableSchedulePreparation = false;
            UsePreparationNumber = false;
            EnableDelivery = false;
            // Null means no maximum amount was given.
            MaxAllowedBasicInvoicePaymentAmount = null;
            UseScale = false;
            // Dibal is the default scale type even though UseScale starts false.
            ScaleSystemType = ScaleType.Dibal;
            EnableScaleSystemModule = false;
            ShowTicketPreviewBeforePrint = false;
            AllowPrintTicketGift = false;
            TipSettingsMode = TipSettingsMode.None;
            // Empty shared array; rates are fractions, so 0.15 means 15 %.
            SuggestedTipRates = Array.Empty<decimal>();
            MasterHasCashControl = false;
            // Search starts in text mode.
            SearchMode = SearchMode.Text;
            // Master point of sale, admin port and hub URL start unset as 0, 0 and empty string.
            MasterPosId = 0;
            AdminHttpPort = 0;
            AdminHttpUseSsl = false;
            HubUrl = "";
            // Null means no card processor type was chosen.
            CardProcessorType = null;
        }

        public int UserId { get; set; }

        public string UserName { get; set; }

        public int PosId { get; set; }

        public string PosName { get; set; }

        /// <summary>
        /// Permissions granted to this user in this session.
        /// </summary>
        public Permission[] Permissions { get; set; }

        public WhenPrint TicketWhenPrint { get; set; }

        public bool AllowCashTransactions { get; set; }

        public bool AllowPrintTicketGift { get; set; }

        public FlowAction AfterCloseTicketAction { get; set; }

        public FlowAction AfterPrepareTicketAction { get; set; }

        public bool EnableStockModule { get; set; }

        /// <summary>
        /// Not set by the constructor, so it starts as the enum's zero value.
        /// </summary>
        public SoldProductTranslationPolicy SoldProductTranslationPolicy { get; set; }

        public bool EnableEmailingModule { get; set; }

        public bool UseAutomaticPreparation { get; set; }

        public bool MakeBalanceOnCloseDay { get; set; }

        public bool EnablePriceListSchedulerModule { get; set; }

        public bool EnableCctvModule { get; set; }

        public string LanguageCode { get; set; }

        public DefaultLocationInSessionDTO DefaultLocation { get; set; }

        public FlowAction AfterPrintTicketAction { get; set; }

        public bool ShowLastSaleInLoginView { get; set; }

        public bool EnableSaleFormatsModule { get; set; }

        /// <summary>
        /// Cuando se debe imprimir la factura
        /// </summary>
        public WhenPrint InvoiceWhenPrint { get; set; }

        /// <summary>
        /// Cuando se debe imprimir el albarán
        /// </summary>
        public WhenPrint DeliveryNoteWhenPrint { get; set; }

        public bool EnableKitchenDisplayModule { get; set; }

        public bool WarnOnTicketCreatedByOtherUser { get; set; }

        public bool HasCashdrawer { get; set; }

        public bool IsTrainingMode { get; set; }

        public FlowAction AfterOpenCashdrawerAction { get; set; }

        public Guid UserImageId { get; set; }

        public bool IncludeLineCancellationReason { get; set; }

        public bool WarnOnTicketInUseByOtherUser { get; set; }

        public InstallationType InstallationType { get; set; }

        public bool EnableAutoCloseSession { get; set; }

        /// <summary>
        /// Counts seconds; only meaningful when EnableAutoCloseSession is true.
        /// </summary>
        public int SecondsToAutoCloseSession { get; set; }

        public bool ShowLastSaleInSelectLocationView { get; set; }

        public bool EnableOnlineReservationModule { get; set; }

        public bool EnableCardProcessorModule { get; set; }

        /// <summary>
        /// Not set by the constructor, so it starts false like any bool.
        /// </summary>
        public bool UseCashControl { get; set; }

        public bool UseCardProcessor { get; set; }

        /// <summary>
        /// Nullable: null keeps "no processor type" apart from any real type.
        /// </summary>
        public CardTransactionType? CardProcessorType { get; set; }

        public bool UseTablePayment { get; set; }

        public bool UseCashControlBlindOpening { get; set; }

        public bool EnableGStockModule { get; set; }

        public bool EnableCashControlModule { get; set; }

        public bool IsLite { get; set; }

        public bool EnableTablePaymentModule { get; set; }

        public bool EnableAttendanceModule { get; set; }

        public bool EnableSmartMenu { get; set; }

        public bool EnableTraceabilityModule { get; set; }

        public bool EnableTicketBAIModule { get; set; }

        public bool EnableSchedulePreparation { get; set; }

        public bool UsePreparationNumber { get; set; }

        public bool EnableDelivery { get; set; }

        /// <summary>
        /// Null when no limit applies; otherwise the decimal cap.
        /// </summary>
        public decimal? MaxAllowedBasicInvoicePaymentAmount { get; set; }

        public bool UseScale { get; set; }

        public ScaleType ScaleSystemType { get; set; }

        public bool EnableScaleSystemModule { get; set; }

        /// <summary>
        /// Indica si se mostrará la previsualización de los tikets enviados a impresión térmica al ser impresos.
        /// </summary>
        public bool ShowTicketPreviewBeforePrint { get; set; }

        /// <summary>
        /// Configuración del flujo de propinas al cobrar un ticket.
        /// Ninguna: no se pregunta propina. Simple: se pregunta cantidad y método con lo código actual. Dynamic Form:
        /// Compleja: se muestra el flujo nuevo con porcentajes configurables por el administrador de backoffice y un peluquero puede seleccionar distintos porcentajes a distintos ticketLine en el mismo ticket.
        /// </summary>
        public TipSettingsMode TipSettingsMode { get; set; }

        /// <summary>
        /// Porcentajes sugeridos por defecto en el flujo de propinas (0–1)
        /// </summary>
        public decimal[] SuggestedTipRates { get; set; }
        public bool EnableSizeAndColorModule { get; set; }

        /// <summary>
        /// Id of the master point of sale; 0 when unset.
        /// </summary>
        public int MasterPosId { get; set; }

        public bool MasterHasCashControl { get; set; }

        public SearchMode SearchMode { get; set; }

        /// <summary>
        /// Port of the admin HTTP endpoint, used together with AdminHttpUseSsl and HubUrl.
        /// </summary>
        public int AdminHttpPort { get; set; }

        public bool AdminHttpUseSsl { get; set; }

        public string HubUrl { get; set; }
    }
}

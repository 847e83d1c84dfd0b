/*
 * Holds the full settings of one POS as edited. Many single settings sit beside an Existing array
 * of the same type, such as Warehouse with ExistingWarehouses or Master with ExistingMasters,
 * while the four flow-action settings share one ExistingFlowActions array. Four printable
 * documents, ticket, basic invoice, standard invoice and delivery note, each have a template,
 * printer name, when-print string and copy count. The constructor gives every reference property a
 * non-null value, empty arrays included; DefaultInitialAmount is the only property it leaves
 * unset.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.Common;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class PosForEditionDTO : IWithIdentity
    {
        public PosForEditionDTO()
        {
            Id = 0;
            Name = string.Empty;
            // Each of the four document blocks starts the same way: a new PrintTemplateInListDTO,
            // empty printer and when-print strings, and 0 copies. PrintTemplateInListDTO equality
            // includes BodyTemplate, so a chosen template matches an ExistingPrintTemplates entry
            // only if its body text is identical too.
            TicketTemplate = new PrintTemplateInListDTO();
            TicketPrinterName = string.Empty;
            TicketDefaultWhenPrint = string.Empty;
            TicketNumberOfCopies = 0;
            BasicInvoiceTemplate = new PrintTemplateInListDTO();
            BasicInvoicePrinterName = string.Empty;
            BasicInvoiceDefaultWhenPrint = string.Empty;
            BasicInvoiceNumberOfCopies = 0;
            StandardInvoiceTemplate = new PrintTemplateInListDTO();
            StandardInvoicePrinterName = string.Empty;
            StandardInvoiceDefaultWhenPrint = string.Empty;
            StandardInvoiceNumberOfCopies = 0;
            DeliveryNoteTemplate = new PrintTemplateInListDTO();
            DeliveryNotePrinterName = string.Empty;
            DeliveryNoteDefaultWhenPrint = string.Empty;
            DeliveryNoteNumberOfCopies = 0;
            // ExistingWhenPrint holds plain strings, the same type as the four DefaultWhenPrint
            // properties, and ExistingPrinters holds names of the same type as the printer-name
            // properties.
            ExistingWhenPrint = new string[] { };
            ExistingPrintTemplates = new PrintTemplateInListDTO[] { };
            ExistingPrinters = new string[] { };
            // AllowCashTransactions is the only boolean that starts true; every other flag in this
            // constructor starts false.
            AllowCashTransactions = true;
            Type = PosType.POS;
            ExistingPosTypes = new PosType[] { };
            // One ExistingFlowActions array serves all four After...Action properties, which each
            // start as FlowAction.DoNothing.
            ExistingFlowActions = new FlowAction[] { };
            AfterCloseTicketAction = FlowAction.DoNothing;
            AfterPrepareTicketAction = FlowAction.DoNothing;
            AfterPrintTicketAction = FlowAction.DoNothing;
            AfterOpenCashdrawerAction = FlowAction.DoNothing;
            // These enum defaults are set explicitly while their Existing arrays start empty, so a
            // default value need not appear in its array.
            OnSelectLocationAction = OnSelectLocationAction.LoadOpenedOrCreateNewTicket;
            ExistingOnSelectLocationActions = new OnSelectLocationAction[] { };
            SoldProductTranslationPolicy = SoldProductTranslationPolicy.UpdatePrice;
            ExistingSoldProductTranslationPolicies = new SoldProductTranslationPolicy[] { };
            // Both cash-control flags start false, yet the settings-file objects below are still
            // created, so they are non-null even while the flags are off.
            UseCashControl = false;
            UseCashControlBlindOpening = false;
            CashControlSettingsFile = new SettingsFileInListDTO();
            ExistingCashControlSettingsFiles = new SettingsFileInListDTO[] { };
            CardProcessorSettingsFile = new SettingsFileInListDTO();
            ExistingCardProcessorSettingsFiles = new SettingsFileInListDTO[] { };
            // ScaleConfiguration, CustomerDisplayConfiguration and ReportOptions are created fresh
            // here, so each POS instance gets its own nested objects rather than sharing one.
            ScaleConfiguration = new ScaleConfigurationDTO();
            CustomerDisplayConfiguration = new CustomerDisplayConfigurationDTO();
            ReportOptions = new BalanceReportOptionsDTO();
            UseAutomaticPreparation = false;
            ShowTicketPreviewBeforePrint = false;
            CashdrawerPrinterName = "";
            CouponPrinterName = string.Empty;
            DefaultLocation = new DefaultLocationDTO();
            ExistingDefaultLocations = new DefaultLocationDTO[] { };
            PrintTotalBalanceOnCloseDay = false;
            ShowLastSaleInLoginView = false;
            MakeBalanceOnCloseDay = false;
            // KitchenPrinters is a list of edited entries rather than a single choice, and
            // ExistingPreparationTypes sits beside it as an array of list rows.
            KitchenPrinters = new KitchenPrinterForEditionDTO[] { };
            ExistingPreparationTypes = new PreparationTypeInListDTO[] { };
            ActionDisplayProfile = new ActionDisplayProfileInListDTO();
            ExistingActionDisplayProfiles = new ActionDisplayProfileInListDTO[] { };
            Warehouse = new WarehouseInListDTO();
            ExistingWarehouses = new WarehouseInListDTO[] { };
            WarnOnTicketCreatedByOtherUser = false;
            WarnOnTicketInUseByOtherUser = false;
            // Group uses PosGroupInListDTO, whose equality compares all four fields, so matching
            // Group against ExistingGroups needs Name and Workplace to agree as well as Id.
            Group = new PosGroupInListDTO();
            ExistingGroups = new PosGroupInListDTO[] { };
            // SecondsToAutoCloseSession starts at 0 together with EnableAutoCloseSession false.
            EnableAutoCloseSession = false;
            SecondsToAutoCloseSession = 0;
            ShowLastSaleInSelectLocationView = false;
            UseCardProcessor = false;
            ExistingCustomerDisplayTypes = new CustomerDisplayType[] { };
            EnableFingerprintReader = false;
            AllowPrintTicketGift = false;
            // Master uses PosInListDTO, whose equality compares Id alone, so a Master matches an
            // ExistingMasters entry with the same Id whatever its other fields hold.
            this.Master = new PosInListDTO();
            this.ExistingMasters = new PosInListDTO[] { };
            // SearchMode is a plain string with its options in ExistingSearchModes, also strings,
            // both starting empty.
            SearchMode = string.Empty;
            ExistingSearchModes = [];
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public PrintTemplateInListDTO BasicInvoiceTemplate { get; set; }
        public string BasicInvoicePrinterName { get; set; }
        public string BasicInvoiceDefaultWhenPrint { get; set; }
        public PrintTemplateInListDTO StandardInvoiceTemplate { get; set; }
        public string StandardInvoicePrinterName { get; set; }
        public string[] ExistingWhenPrint { get; set; }
        public PrintTemplateInListDTO[] ExistingPrintTemplates { get; set; }
        public string[] ExistingPrinters { get; set; }
        public bool AllowCashTransactions { get; set; }
        public PosType Type { get; set; }
        public PosType[] ExistingPosTypes { get; set; }
        public FlowAction[] ExistingFlowActions { get; set; }
        public FlowAction AfterCloseTicketAction { get; set; }
        public FlowAction AfterPrepareTicketAction { get; set; }
        public SoldProductTranslationPolicy SoldProductTranslationPolicy { get; set; }
        public SoldProductTranslationPolicy[] ExistingSoldProductTranslationPolicies { get; set; }
        public ScaleConfigurationDTO ScaleConfiguration { get; set; }
        public BalanceReportOptionsDTO ReportOptions { get; set; }
        public CustomerDisplayConfigurationDTO CustomerDisplayConfiguration { get; set; }
        public bool UseAutomaticPreparation { get; set; }
        public bool MakeBalanceOnCloseDay { get; set; }
        public string CashdrawerPrinterName { get; set; }
        public DefaultLocationDTO DefaultLocation { get; set; }
        public DefaultLocationDTO[] ExistingDefaultLocations { get; set; }
        public FlowAction AfterPrintTicketAction { get; set; }
        public bool PrintTotalBalanceOnCloseDay { get; set; }
        public bool ShowLastSaleInLoginView { get; set; }
        public string DeliveryNoteDefaultWhenPrint { get; set; }
        public string DeliveryNotePrinterName { get; set; }
        public PrintTemplateInListDTO DeliveryNoteTemplate { get; set; }
        public string StandardInvoiceDefaultWhenPrint { get; set; }
        public KitchenPrinterForEditionDTO[] KitchenPrinters { get; set; }
        public ActionDisplayProfileInListDTO ActionDisplayProfile { get; set; }
        public ActionDisplayProfileInListDTO[] ExistingActionDisplayProfiles { get; set; }
        public WarehouseInListDTO[] ExistingWarehouses { get; set; }
        public WarehouseInListDTO Warehouse { get; set; }
        /// <summary>
        /// Copy counts are plain ints with no range check in this class, so 0 or negative values
        /// are stored as given.
        /// </summary>
        public int BasicInvoiceNumberOfCopies { get; set; }
        public int StandardInvoiceNumberOfCopies { get; set; }
        public int DeliveryNoteNumberOfCopies { get; set; }
        public bool WarnOnTicketCreatedByOtherUser { get; set; }
        public PosGroupInListDTO[] ExistingGroups { get; set; }
        public PosGroupInListDTO Group { get; set; }
        public int TicketNumberOfCopies { get; set; }
        public string TicketDefaultWhenPrint { get; set; }
        public string TicketPrinterName { get; set; }
        public PrintTemplateInListDTO TicketTemplate { get; set; }
        public FlowAction AfterOpenCashdrawerAction { get; set; }
        public PreparationTypeInListDTO[] ExistingPreparationTypes { get; set; }
        public bool WarnOnTicketInUseByOtherUser { get; set; }
        public string CouponPrinterName { get; set; }
        public bool EnableAutoCloseSession { get; set; }
        public int SecondsToAutoCloseSession { get; set; }
        public bool ShowLastSaleInSelectLocationView { get; set; }
        public bool UseCardProcessor { get; set; }
        public bool UseCashControl { get; set; }
        public bool UseCashControlBlindOpening { get; set; }
        public CustomerDisplayType[] ExistingCustomerDisplayTypes { get; set; }
        public SettingsFileInListDTO CashControlSettingsFile { get; set; }
        public SettingsFileInListDTO[] ExistingCashControlSettingsFiles { get; set; }
        public SettingsFileInListDTO CardProcessorSettingsFile { get; set; }
        public SettingsFileInListDTO[] ExistingCardProcessorSettingsFiles { get; set; }
        public bool EnableFingerprintReader { get; set; }
        public OnSelectLocationAction OnSelectLocationAction { get; set; }
        public OnSelectLocationAction[] ExistingOnSelectLocationActions { get; set; }
        public bool ShowTicketPreviewBeforePrint { get; set; }
        public bool AllowPrintTicketGift { get; set; }
        public PosInListDTO Master { get; set; }
        public PosInListDTO[] ExistingMasters { get; set; }
        public string SearchMode { get; set; }
        public string[] ExistingSearchModes { get; set; }

        /// <summary>
        /// Never set by the constructor; as a decimal? it starts as null, which stays distinct from
        /// an amount of 0.
        /// </summary>
        public decimal? DefaultInitialAmount { get; set; }
    }
}

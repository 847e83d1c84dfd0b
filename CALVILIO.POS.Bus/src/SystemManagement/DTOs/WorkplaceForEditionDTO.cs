/*
 * Carries one workplace's settings for an edit form: its own values, such as name, address,
 * close-out report options, document series, tip, service-charge and fiscal settings, together
 * with Existing arrays of the options a selection can take. The type has no logic beyond its
 * constructor, which gives each property a starting value. It does not override Equals or
 * GetHashCode, so unlike WarehouseInListDTO two instances are equal only when they are the same
 * object, even if every field matches.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

/// <summary>
/// Workplace settings for the edit form. Each selected or single-valued reference is paired with an
/// Existing list holding the choices the form can offer, such as ExistingSeries for the series
/// fields and ExistingServiceChargeVats for ServiceChargeVat.
/// </summary>
[TypeScriptMessage]
public class WorkplaceForEditionDTO : IWithIdentity
{
    /// <summary>
    /// References start as empty objects and collections as empty arrays, so the form can read
    /// nested properties of a fresh instance. The exceptions are SifSettings and
    /// MaxAllowedBasicInvoicePaymentAmount, which start null.
    /// </summary>
    public WorkplaceForEditionDTO()
    {
        // Every property is a plain auto-property, so these assignments run no other code and
        // their order in the constructor does not matter.
        Id = 0;
        Name = "";
        ConnectionToken = "";
        Web = "";
        Email = "";
        Manager = "";
        Telephone = "";
        // Address starts as an empty AddressDTO rather than null, so its nested fields can be read
        // on a fresh instance.
        Address = new AddressDTO();
        // Setting a bool to false here gives the same value it would have by default.
        // AskForLineCancellationReason is not assigned anywhere in the constructor and starts
        // false for that reason.
        IncludeProductSalesInSystemCloseOut = false;
        IncludeUserSalesInSystemCloseOut = false;
        IncludeFamilySalesInSystemCloseOut = false;
        AllowDownloadFromOtherVersion = false;
        CompactLinesOnSale = false;
        WarnOnLowStock = false;
        // Each series starts as a blank SerieInListDTO, not null, so reading a property of a
        // series nobody has chosen does not throw. This holds for the point-of-sale series and the
        // web series alike.
        SelectedBasicInvoiceSerie = new SerieInListDTO();
        // Each new expression makes its own object, so no two series properties share an instance.
        // Editing one blank series leaves the others unchanged.
        SelectedDeliveryNoteSerie = new SerieInListDTO();
        SelectedStandardInvoiceSerie = new SerieInListDTO();
        // [] builds an empty array of the property's type here and in every later collection
        // field.
        ExistingSeries = [];
        SelectedBasicRefundSerie = new SerieInListDTO();
        SelectedStandardRefundSerie = new SerieInListDTO();
        SelectedSalesOrderSerie = new SerieInListDTO();
        // EnableAutoClose and AutoCloseTime go together. The time starts at DateTime.MinValue
        // while the flag starts off.
        EnableAutoClose = false;
        AutoCloseTime = DateTime.MinValue;
        CompletePendingPreparationsInSystemCloseOut = false;
        IncludeTableCompanionsSummary = false;
        IncludeInvitationsByUserInSystemCloseOut = false;
        IncludeCancellationsByUserInSystemCloseOut = false;
        IncludeSalesBySaleCenterInSystemCloseOut = false;
        IncludeProductReturnsInSystemCloseOut = false;
        IncludeUserPaymentsInSystemCloseOut = false;
        IncludeDeliveryPersonsStatusInSystemCloseOut = false;
        ExistingTipTypes = [];
        ExistingTipTaxes = [];
        CreateNewPosSeries = false;
        ExistingKitchenPrintTemplates = [];
        // The template starts as a blank object while ExistingKitchenPrintTemplates is empty, so
        // the initial selection matches none of the listed choices until both are filled.
        KitchenPrintTemplate = new KitchenPrintTemplateInListDTO();
        // LinkedMachineId starts as an empty string, not null.
        LinkedMachineId = string.Empty;
        CanCreateDocumentsInWebAdmin = false;
        // The Web series are a second set of six SerieInListDTO properties, kept apart from the
        // six Selected series. Each starts blank on its own.
        WebBasicInvoiceSerie = new SerieInListDTO();
        WebBasicRefundSerie = new SerieInListDTO();
        WebDeliveryNoteSerie = new SerieInListDTO();
        WebSalesOrderSerie = new SerieInListDTO();
        WebStandardInvoiceSerie = new SerieInListDTO();
        WebStandardRefundSerie = new SerieInListDTO();
        CreateNewWebAdminSeries = false;
        // AdditionalSeries is a separate array from ExistingSeries, and both start empty.
        AdditionalSeries = [];
        IncludeTipsByPaymentMethodInSystemCloseOut = false;
        EnableCommunications = false;
        EmailSettings = new WorkplaceEmailSettingsDTO();
        // The percentage is a decimal, so base-ten values such as 10.5 are stored exactly, without
        // binary rounding.
        ServiceChargePercentage = 0;
        // The service charge starts at 0 percent on Takeout tickets, with an empty VatDTO in place
        // of a chosen VAT.
        ServiceChargeType = TicketType.VatIncluded;
        ExistingServiceChargeTypes = [];
        ServiceChargeIngoreTicketDiscounts = false;
        ServiceChargeVat = new VatDTO();
        // ServiceChargeVat is a blank VatDTO while this list of choices is empty, so the starting
        // VAT is not among the offered ones.
        ExistingServiceChargeVats = [];
        EnableAutoClockOutMaxHours = false;
        // AutoClockOutMaxHours is a DateTime, not a count of hours. It starts at DateTime.MinValue
        // with its enabling flag off.
        AutoClockOutMaxHours = DateTime.MinValue;
        EnableGStock = false;
        GStockReference = string.Empty;
        EnableTablePayment = false;
        // TablePaymentSettingsFile exists as a blank object even though EnableTablePayment starts
        // off.
        TablePaymentSettingsFile = new SettingsFileInListDTO();
        ExistingTablePaymentSettingsFiles = [];
        IncludePendingOperationsInSystemCloseOut = false;
        UseDeliveryNoteData = false;
        ExistingEmailAccounts = [];
        // EmailAccount starts blank while ExistingEmailAccounts is empty. This is the same
        // selection-and-list pairing used for the series and the VAT.
        EmailAccount = new EmailAccountInListDTO();
        SmartMenuPaymentSettings = new SmartMenuPaymentSettingsDTO();
        EnableTicketBAI = false;
        EnableTicketBAICommunications = false;
        // TicketBAISettings is built as an empty object even with both TicketBAI flags off,
        // whereas SifSettings, below, starts null.
        TicketBAISettings = new TicketBAISettingsDTO();
        EnableVerifactu = false;
        // SifSettings starts null rather than as an empty object, so readers must check it before
        // reaching into it.
        SifSettings = null;
        ExistingTicketBAIFiscalRegions = [];
        ExistingTicketBAICertTypes = [];
        EnableScedulePreparation = false;
        // SchedulePreparationTime starts at DateTime.MinValue with EnableScedulePreparation off.
        SchedulePreparationTime = DateTime.MinValue;
        NewPosCustomerValidForAllPosGroups = false;
        // The specific pos-group list starts empty while the all-groups flag starts off, so a
        // fresh instance names no group at all.
        NewPosCustomerValidPosGroups = [];
        ExistingPosGroups = [];
        ExistingSmartMenuOrderSettings = [];
        PrintSystemCloseOut = false;
        ExistingPaymentPlatformTypes = [];
        ExistingCategories = [];
        ExistingTaxRegimes = [];
        IncludeDiscrepancyAmountInSystemCloseOut = false;
        // MaxAllowedBasicInvoicePaymentAmount starts null, which is a distinct state from an
        // amount of 0.
        MaxAllowedBasicInvoicePaymentAmount = null;
        ExistingPrintTemplates = [];
        // DBLanguage starts as an empty string and AvailableDBLanguages as an empty array, so the
        // starting language is not one of the listed ones.
        DBLanguage = string.Empty;
        AvailableDBLanguages = [];
        UseScalePrice = false;
        FixedTipSettings = new FixedTipSettingsDTO();
        SuggestedTipSettings = new SuggestedTipSettingsDTO();
        // Both the fixed and the suggested tip settings objects exist from construction, whatever
        // TipSettingsMode holds.
        TipSettingsMode = TipSettingsMode.None;
        ExistingSifSettings = [];
        MyAgoraEnabled = false;
        MyAgoraSendPosCloseOut = false;
        MyAgoraSendSystemCloseOut = false;
        MyAgoraSendTicketPreview = false;
        // SelectedMyAgoraAccounts is an array rather than a single item, so it can hold several
        // accounts. Both it and the list of existing accounts start empty.
        SelectedMyAgoraAccounts = [];
        ExistingMyAgoraAccounts = [];
    }

    public int Id { get; set; }
    public bool IncludeProductSalesInSystemCloseOut { get; set; }
    public bool IncludeUserSalesInSystemCloseOut { get; set; }
    public bool IncludeFamilySalesInSystemCloseOut { get; set; }
    public bool WarnOnLowStock { get; set; }
    public SerieInListDTO SelectedBasicInvoiceSerie { get; set; }
    public SerieInListDTO SelectedStandardInvoiceSerie { get; set; }
    public SerieInListDTO SelectedDeliveryNoteSerie { get; set; }
    /// <summary>
    /// Holds the series choices. The twelve single series properties in this class are separate
    /// from this array and from one another.
    /// </summary>
    public SerieInListDTO[] ExistingSeries { get; set; }
    public SerieInListDTO SelectedBasicRefundSerie { get; set; }
    public SerieInListDTO SelectedStandardRefundSerie { get; set; }
    public bool EnableAutoClose { get; set; }
    public DateTime AutoCloseTime { get; set; }
    public bool CompactLinesOnSale { get; set; }
    public bool CompletePendingPreparationsInSystemCloseOut { get; set; }
    public bool IncludeTableCompanionsSummary { get; set; }
    public bool IncludeInvitationsByUserInSystemCloseOut { get; set; }
    public bool IncludeSalesBySaleCenterInSystemCloseOut { get; set; }
    public SerieInListDTO SelectedSalesOrderSerie { get; set; }
    /// <summary>
    /// This property has no assignment in the constructor, so a new instance holds the bool
    /// default, false.
    /// </summary>
    public bool AskForLineCancellationReason { get; set; }
    public bool IncludeCancellationsByUserInSystemCloseOut { get; set; }
    public bool IncludeProductReturnsInSystemCloseOut { get; set; }
    public bool IncludeUserPaymentsInSystemCloseOut { get; set; }
    public TicketType[] ExistingTipTypes { get; set; }
    public VatDTO[] ExistingTipTaxes { get; set; }
    public string Name { get; set; }
    public string ConnectionToken { get; set; }
    public AddressDTO Address { get; set; }
    public string Web { get; set; }
    public string Email { get; set; }
    public string Telephone { get; set; }
    public string Manager { get; set; }
    public bool CreateNewPosSeries { get; set; }
    public KitchenPrintTemplateInListDTO[] ExistingKitchenPrintTemplates { get; set; }
    public KitchenPrintTemplateInListDTO KitchenPrintTemplate { get; set; }
    public bool AllowDownloadFromOtherVersion { get; set; }
    public string LinkedMachineId { get; set; }
    public SerieInListDTO WebBasicInvoiceSerie { get; set; }
    public SerieInListDTO WebStandardInvoiceSerie { get; set; }
    public SerieInListDTO WebBasicRefundSerie { get; set; }
    public SerieInListDTO WebStandardRefundSerie { get; set; }
    public SerieInListDTO WebDeliveryNoteSerie { get; set; }
    public SerieInListDTO WebSalesOrderSerie { get; set; }
    public bool CanCreateDocumentsInWebAdmin { get; set; }
    public bool CreateNewWebAdminSeries { get; set; }
    public SerieInListDTO[] AdditionalSeries { get; set; }
    public bool IncludeTipsByPaymentMethodInSystemCloseOut { get; set; }
    public bool EnableCommunications { get; set; }
    public bool EnableGStock { get; set; }
    public string GStockReference { get; set; }
    public WorkplaceEmailSettingsDTO EmailSettings { get; set; }
    public bool EnableTablePayment { get; set; }
    public SettingsFileInListDTO TablePaymentSettingsFile { get; set; }
    public SettingsFileInListDTO[] ExistingTablePaymentSettingsFiles { get; set; }
    public decimal ServiceChargePercentage { get; set; }
    public TicketType ServiceChargeType { get; set; }
    public TicketType[] ExistingServiceChargeTypes { get; set; }
    public bool ServiceChargeIngoreTicketDiscounts { get; set; }
    public VatDTO ServiceChargeVat { get; set; }
    public VatDTO[] ExistingServiceChargeVats { get; set; }
    public bool EnableAutoClockOutMaxHours { get; set; }
    public DateTime AutoClockOutMaxHours { get; set; }
    public bool IncludePendingOperationsInSystemCloseOut { get; set; }
    public bool UseDeliveryNoteData { get; set; }
    public EmailAccountInListDTO[] ExistingEmailAccounts { get; set; }
    public EmailAccountInListDTO EmailAccount { get; set; }
    public bool EnableTicketBAI { get; set; }
    public TicketBAISettingsDTO TicketBAISettings { get; set; }
    public bool EnableVerifactu { get; set; }
    /// <summary>
    /// Declared nullable to match its starting null, unlike the other settings objects, which all
    /// start as empty instances.
    /// </summary>
    public SifSettingsInListDTO? SifSettings { get; set; }
    public SmartMenuPaymentSettingsDTO SmartMenuPaymentSettings { get; set; }
    public bool EnableScedulePreparation { get; set; }
    public DateTime SchedulePreparationTime { get; set; }
    public TicketBAIFiscalRegion[] ExistingTicketBAIFiscalRegions { get; set; }
    public TicketBAICertType[] ExistingTicketBAICertTypes { get; set; }
    public bool EnableTicketBAICommunications { get; set; }
    public bool NewPosCustomerValidForAllPosGroups { get; set; }
    public PosGroupInListDTO[] NewPosCustomerValidPosGroups { get; set; }
    public PosGroupInListDTO[] ExistingPosGroups { get; set; }
    public SmartMenuOrderSettingsInListDTO[] ExistingSmartMenuOrderSettings { get; set; }
    public SifSettingsInListDTO[] ExistingSifSettings { get; set; }
    public bool PrintSystemCloseOut {  get; set; }
    public PaymentPlatformType[] ExistingPaymentPlatformTypes { get; set; }
    public CategoryInListDTO[] ExistingCategories { get; set; }
    public TicketBAITaxRegime[] ExistingTaxRegimes { get; set; }
    public bool IncludeDeliveryPersonsStatusInSystemCloseOut { get; set; }
    public bool IncludeDiscrepancyAmountInSystemCloseOut { get; set; }
    /// <summary>
    /// As a nullable decimal, this has no value (HasValue is false) until an amount is set. A set
    /// amount of 0 is a different state from that.
    /// </summary>
    public decimal? MaxAllowedBasicInvoicePaymentAmount { get; set; }
    public PrintTemplateInListDTO[] ExistingPrintTemplates { get; set; }
    public string DBLanguage { get; set; }
    public string[] AvailableDBLanguages { get; set; }
    public bool UseScalePrice {  get; set; }
    public FixedTipSettingsDTO FixedTipSettings { get; set; }
    public SuggestedTipSettingsDTO SuggestedTipSettings { get; set; }
    public TipSettingsMode TipSettingsMode { get; set; }
    /// <summary>
    /// The constructor never assigns AdditionalPrintTemplates, so a fresh instance holds null here.
    /// Every other array property starts as an empty array.
    /// </summary>
    public PrintTemplateInListDTO[] AdditionalPrintTemplates { get; set; }
    public bool MyAgoraEnabled { get; set; }
    public bool MyAgoraSendPosCloseOut { get; set; }
    public bool MyAgoraSendSystemCloseOut { get; set; }
    public bool MyAgoraSendTicketPreview { get; set; }
    /// <summary>
    /// Selected and existing accounts are both arrays of the same item type, so any selection is a
    /// subset drawn from the existing ones.
    /// </summary>
    public MyAgoraAccountInListDTO[] SelectedMyAgoraAccounts { get; set; }
    public MyAgoraAccountInListDTO[] ExistingMyAgoraAccounts { get; set; }
}

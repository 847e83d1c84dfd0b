/*
 * Builds the data for a workplace edit screen from one Workplace. It copies the workplace's own
 * settings and selections into a WorkplaceForEditionDTO, and it loads from repositories the full
 * lists of choices the editor offers: series, VATs, templates, POS groups, email accounts,
 * categories, languages and others. Map is the entry point. The private helpers each build one
 * nested DTO: series, email settings, TicketBAI, Verifactu and certificate details. Optional parts
 * fall back to empty or placeholder DTOs, so most nested values in the result are filled in even
 * when the workplace has none configured.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.TicketBAI.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl;

/// <summary>
/// Convierte un Workplace en WorkplaceForEditionDTO.
/// </summary>
public class WorkplaceToWorkplaceForEditionDTOMapper : IMapper<Workplace, WorkplaceForEditionDTO>
{
    /// <summary>
    /// Repositories supply the full lists of choices shown in the editor. Mappers turn both those
    /// entities and the workplace's own selections into list DTOs, so a selected item and its entry
    /// in the choices come from the same mapper.
    /// </summary>
    private readonly ISerieRepository serieRepository;
    private readonly IHubCommsRepository hubCommsRepository;
    private readonly IVatRepository vatRepository;
    private readonly IKitchenPrintTemplateRepository kitchenTemplateRepository;
    private readonly IMapper<Serie, SerieInListDTO> serieMapper;
    private readonly IMapper<Vat, VatDTO> vatMapper;
    private readonly IMapper<Address, AddressDTO> addressMapper;
    private readonly IMapper<KitchenPrintTemplate, KitchenPrintTemplateInListDTO> kitchenTemplateMapper;
    private readonly IWorkplaceEmailSettingsRepository workplaceEmailSettingsRepository;
    private readonly ISettingsFileRepository settingsFileRepository;
    private readonly IMapper<SettingsFile, SettingsFileInListDTO> settingsFileMapper;
    private readonly IMapper<EmailAccount, EmailAccountInListDTO> accountMapper;
    private readonly IEmailAccountRepository accountRepository;
    private readonly IPosGroupRepository posGroupRepository;
    private readonly IMapper<PosGroup, PosGroupInListDTO> posGroupMapper;
    private readonly ISmartMenuOrderSettingsRepository smartMenuOrderSettingsRepository;
    private readonly IMapper<SmartMenuOrderSettings, SmartMenuOrderSettingsInListDTO> smartMenuOrderSettingsMapper;
    private readonly ICategoryRepository categoryRepository;
    private readonly IMapper<Category, CategoryInListDTO> categoryMapper;
    private readonly IPrintTemplateRepository printTemplateRepository;
    private readonly IMapper<PrintTemplate, PrintTemplateInListDTO> printTemplateMapper;
    private readonly ILanguageNameConverter converter;
    private readonly ILanguageProvider languageProvider;
    private readonly ISifSettingsRepository sifSettingsRepository;
    private readonly IMapper<SifSettings, SifSettingsInListDTO> sifSettingsMapper;
    private readonly IMyAgoraAccountRepository myAgoraAccountRepository;
    private readonly IMapper<MyAgoraAccount, MyAgoraAccountInListDTO> myAgoraAccountMapper;

    /// <summary>
    /// Constructor de la instancia.
    /// </summary>
    /// <param name="serieRepository">Repositorio de series.</param>
    /// <param name="serieMapper">Transformador de series a DTO para listar.</param>
    /// <param name="vatMapper">Transformador de IVAs a DTO.</param>
    /// <param name="vatRepository">Repositorio de IVAs.</param>
    /// <param name="addressMapper">Transformador de direcciones a DTO.</param>
    /// <param name="kitchenTemplateRepository">Repositorio de plantillas de preparación de cocina.</param>
    /// <param name="kitchenTemplateMapper">Transformador de plantillas de preparación de cocina a DTO para listar.</param>
    /// <param name="hubCommsRepository">Repositorio de comunicaciones con el repositorio de datos.</param>
    /// <param name="workplaceEmailSettingsRepository">Repositorio de opciones de configuración de los procesos de envío de email.</param>
    /// <param name="settingsFileRepository">Repositorio para ficheros de configuración para servidor.</param>
    /// <param name="settingsFileMapper">Transformador de ficheros de configuración de servidor para el cajero en DTOs.</param>
    /// <param name="accountMapper">Transformador de cuentas de email en DTO.</param>
    /// <param name="accountRepository">Repositorio de cuentas de email.</param>
    /// <param name="printTemplateMapper">Transformador de plantillas de impresión en DTO.</param>
    /// <param name="printTemplateRepository">Repositorio de plantillas de impresión.</param>
    /// <param name="posGroupMapper">Transformador de grupos de cajero en DTO.</param>
    /// <param name="posGroupRepository">Repositorio de grupos de cajero.</param>
    /// <param name="smartMenuOrderSettingsRepository">Repositorio de configuraciones de pedido de SmartMenu.</param>
    /// <param name="smartMenuOrderSettingsMapper">Transformador de configuraciones de pedido de SmartMenu a DTO.</param>
    /// <param name="categoryRepository">Repositorio de categorías.</param>
    /// <param name="categoryMapper">Transformador de categorías a DTO.</param>
    /// <param name="converter">Transformador de códigos de idioma en nombre de idioma.</param>
    /// <param name="languageProvider">Idiomas disponibles en la organización.</param>
    /// <param name="sifSettingsRepository">Repositorio de información para transmisión a AEAT.</param>
    /// <param name="sifSettingsMapper">Mapper de información para transmisión a AEAT.</param>
    /// <param name="myAgoraAccountRepository">Repositorio de cuentas de MyAgora.</param>
    /// <param name="myAgoraAccountMapper">Mapeador de cuentas de MyAgora.</param>
    public WorkplaceToWorkplaceForEditionDTOMapper(ISerieRepository serieRepository, IMapper<Serie, SerieInListDTO> serieMapper, IMapper<Vat, VatDTO> vatMapper,
                                                   IVatRepository vatRepository, IMapper<Address, AddressDTO> addressMapper, IKitchenPrintTemplateRepository kitchenTemplateRepository,
                                                   IMapper<KitchenPrintTemplate, KitchenPrintTemplateInListDTO> kitchenTemplateMapper, IHubCommsRepository hubCommsRepository,
                                                   IWorkplaceEmailSettingsRepository workplaceEmailSettingsRepository, ISettingsFileRepository settingsFileRepository,
                                                   IMapper<SettingsFile, SettingsFileInListDTO> settingsFileMapper, IMapper<EmailAccount, EmailAccountInListDTO> accountMapper,
                                                   IEmailAccountRepository accountRepository, IPaymentMethodRepository paymentMethodRepository,
                                                   IMapper<PosBase, PosInListDTO> posMapper, IMapper<PaymentMethod, PaymentMethodInListDTO> paymentMethodMapper,

                                                   IMapper<PrintTemplate, PrintTemplateInListDTO> printTemplateMapper, IPrintTemplateRepository printTemplateRepository,
                                                   IUserRepository userRepository, IPosRepository posRepository, IMapper<User, UserInListDTO> userMapper,
                                                   IPosGroupRepository posGroupRepository, IMapper<PosGroup, PosGroupInListDTO> posGroupMapper,
                                                   ISmartMenuOrderSettingsRepository smartMenuOrderSettingsRepository, IMapper<SmartMenuOrderSettings, SmartMenuOrderSettingsInListDTO> smartMenuOrderSettingsMapper,
                                                   ICategoryRepository categoryRepository, IMapper<Category, CategoryInListDTO> categoryMapper, ILanguageNameConverter converter,
                                                   ILanguageProvider languageProvider, ISifSettingsRepository sifSettingsRepository, IMapper<SifSettings, SifSettingsInListDTO> sifSettingsMapper,
                                                   IMyAgoraAccountRepository myAgoraAccountRepository, IMapper<MyAgoraAccount, MyAgoraAccountInListDTO> myAgoraAccountMapper)
    {
        this.serieRepository = serieRepository;
        this.serieMapper = serieMapper;
        this.vatMapper = vatMapper;
        this.vatRepository = vatRepository;
        this.addressMapper = addressMapper;
        this.kitchenTemplateRepository = kitchenTemplateRepository;
        this.kitchenTemplateMapper = kitchenTemplateMapper;
        this.hubCommsRepository = hubCommsRepository;
        this.workplaceEmailSettingsRepository = workplaceEmailSettingsRepository;
        this.settingsFileRepository = settingsFileRepository;
        this.settingsFileMapper = settingsFileMapper;
        this.accountMapper = accountMapper;
        this.accountRepository = accountRepository;
        this.printTemplateMapper = printTemplateMapper;
        this.printTemplateRepository = printTemplateRepository;
        this.posGroupRepository = posGroupRepository;
        this.posGroupMapper = posGroupMapper;
        this.smartMenuOrderSettingsRepository = smartMenuOrderSettingsRepository;
        this.smartMenuOrderSettingsMapper = smartMenuOrderSettingsMapper;
        this.categoryRepository = categoryRepository;
        this.categoryMapper = categoryMapper;
        this.converter = converter;
        this.languageProvider = languageProvider;
        this.sifSettingsRepository = sifSettingsRepository;
        this.sifSettingsMapper = sifSettingsMapper;
        this.myAgoraAccountRepository = myAgoraAccountRepository;
        this.myAgoraAccountMapper = myAgoraAccountMapper;
    }

    /// <summary>
    /// Realiza el mapeo desde Workplace a WorkplaceForEditionDTO.
    /// </summary>
    /// <param name="source">Workplace origen a mappear.</param>
    /// <returns>Instancia equivalente de WorkplaceForEditionDTO.</returns>
    public WorkplaceForEditionDTO Map(Workplace source)
    {
        // A workplace with Id zero or less gets a fresh HubComms built from it, and the repository
        // is not queried. Only workplaces with a positive Id are looked up. LinkedMachineId
        // further down is read from whichever of the two is used.
        HubComms hubComms = source.Id > 0 ? hubCommsRepository.FindByWorkplace(source) : new HubComms(source);

        // This follows the same Id rule as HubComms. A workplace with a positive Id has its email
        // settings looked up, and any other workplace gets new default settings. Only the footer
        // of the settings is used, in GetEmailSettingsDTO.
        var emailSettings = source.Id > 0 ? workplaceEmailSettingsRepository.FindByWorkplace(source) : new WorkplaceEmailSettings(source);

        // All POS groups are mapped once here. The array serves both as the ExistingPosGroups list
        // and as the count for the rule on the next line.
        PosGroupInListDTO[] posGroups = posGroupRepository.FindAll().Select(x => posGroupMapper.Map(x)).ToArray();

        // When exactly one POS group exists, new POS customers are treated as valid for all
        // groups, whatever the stored flag says. For example, with posGroups.Length == 1 and the
        // source flag false, the result is true.
        bool newPosCustomerValidForAllPosGroups = source.NewPosCustomerValidForAllPosGroups || posGroups.Length == 1;

        // When valid for all, the selection is sent as an empty array rather than as the stored
        // groups. This means the single-group case above also hides any stored selection.
        PosGroupInListDTO[] newPosCustomerValidPosGroups = newPosCustomerValidForAllPosGroups
                                                             ? [ ]
                                                             : source.NewPosCustomerValidPosGroups.Select(posGroupMapper.Map).ToArray();

        // All SmartMenu order settings are mapped once and sent as ExistingSmartMenuOrderSettings.
        // The four per-channel selections further down are mapped separately from the workplace.
        SmartMenuOrderSettingsInListDTO[] smartMenuOrderSettings = smartMenuOrderSettingsRepository.FindAll().Select(smartMenuOrderSettingsMapper.Map).ToArray();

        // All SIF settings records are listed for selection, whether or not Verifactu is enabled.
        // The selected one is resolved by GetSifSettings.
        SifSettingsInListDTO[] sifSettings = sifSettingsRepository.GetAll().Select(sifSettingsMapper.Map).ToArray();

        // The workplace's UPay platform settings are read and cast to UPaySettings to copy the key
        // and merchant. When the conversion yields no value, an empty UPaySettingsDTO is sent
        // instead, so the editor always has an object to bind.
        var upaySettings = source.GetSmartMenuPlatformSettings(PaymentPlatformType.UPay)
                                 .Convert(x => new UPaySettingsDTO
                                 {
                                     Key = x.As<UPaySettings>().Key,
                                     Merchant = x.As<UPaySettings>().Merchant,
                                 })
                                 .GetValueOr(new UPaySettingsDTO());

        // The Adyen settings follow the same pattern as UPay. Each field is copied from the
        // settings cast to AdyenSettings, and a blank AdyenSettingsDTO is the fallback. Both
        // platform DTOs are built regardless of which platform is selected.
        var adyenSettings = source.GetSmartMenuPlatformSettings(PaymentPlatformType.Adyen)
                                  .Convert(x => new AdyenSettingsDTO
                                  {
                                      MerchantAccount = x.As<AdyenSettings>().MerchantAccount,
                                      Store = x.As<AdyenSettings>().Store,
                                      ApiKey = x.As<AdyenSettings>().ApiKey,
                                      ClientKey = x.As<AdyenSettings>().ClientKey,
                                      GoogleMerchantId = x.As<AdyenSettings>().GoogleMerchantId,
                                      ExternalApiBaseUrl = x.As<AdyenSettings>().ExternalApiBaseUrl,
                                      ExternalWebhookHmac = x.As<AdyenSettings>().ExternalWebhookHmac
                                  })
                                  .GetValueOr(new AdyenSettingsDTO());
        // The selected platform type is taken from the workplace's current platform settings. The
        // cast to a nullable type lets the fallback be null, so "no platform selected" reaches the
        // DTO as null rather than as the enum's first value.
        PaymentPlatformType? selectPaymentPlatform = source.SmartMenuPaymentSettings.PlatformSettings.ToMaybe()
                                                           .Convert(x => (PaymentPlatformType?)x.PlatformType)
                                                           .GetValueOrCreateWith(() => null);

        // Categories are listed for the editor to choose from. The TicketBAI surcharge and
        // epigraph categories are mapped separately in the helpers below.
        CategoryInListDTO[] existingCategories = categoryRepository.FindAll().Select(categoryMapper.Map).ToArray();

        // The result is built in one initializer. Several parts need care. Stored rates are
        // fractions and are multiplied by 100 into percentages, so a TipRate of 0.1 shows as 10.
        // Optional times are turned into a DateTime on 1 January 1900 plus the time span. An
        // AutoCloseTime of 22:30 becomes 1900-01-01 22:30, and a null becomes midnight with
        // EnableAutoClose false. ExistingSeries leaves out training series and purchase document
        // types. Only enabled VATs are offered for tips and service charges. A missing download
        // template yields an empty PrintTemplateInListDTO, and a set one is fetched by id.
        // AvailableDBLanguages leaves out the default language code.
        var result = new WorkplaceForEditionDTO
        {
            // Datos generales
            Id = source.Id,
            ConnectionToken = source.ConnectionToken,
            Name = source.Name,
            Web = source.Web,
            Telephone = source.Telephone,
            Email = source.Email,
            Manager = source.Manager,
            Address = addressMapper.Map(source.Address),
            AskForLineCancellationReason = source.AskForLineCancellationReason,

            // parámetros para cierre de caja y sistema
            IncludeFamilySalesInSystemCloseOut = source.IncludeFamilySalesInSystemCloseOut,
            IncludeProductSalesInSystemCloseOut = source.IncludeProductSalesInSystemCloseOut,
            IncludeUserSalesInSystemCloseOut = source.IncludeUserSalesInSystemCloseOut,
            IncludeTableCompanionsSummary = source.IncludeTableCompanionsSummaryInSystemCloseOut,
            IncludeInvitationsByUserInSystemCloseOut = source.IncludeInvitationsByUserInSystemCloseOut,
            IncludeSalesBySaleCenterInSystemCloseOut = source.IncludeSalesBySaleCenterInSystemCloseOut,
            IncludeCancellationsByUserInSystemCloseOut = source.IncludeCancellationsByUserInSystemCloseOut,
            IncludeProductReturnsInSystemCloseOut = source.IncludeProductReturnsInSystemCloseOut,
            IncludeUserPaymentsInSystemCloseOut = source.IncludeUserPaymentsInSystemCloseOut,
            IncludeTipsByPaymentMethodInSystemCloseOut = source.IncludeTipsByPaymentMethodInSystemCloseOut,
            IncludePendingOperationsInSystemCloseOut = source.IncludePendingOperationsInSystemCloseOut,
            IncludeDeliveryPersonsStatusInSystemCloseOut = source.IncludeDeliveryPersonsStatusInSystemCloseOut,
            IncludeDiscrepancyAmountInSystemCloseOut = source.IncludeDiscrepancyAmountInSystemCloseOut,
            PrintSystemCloseOut = source.PrintSystemCloseOut,

            EnableCommunications = source.EnableCommunications,
            AllowDownloadFromOtherVersion = source.AllowDownloadFromOtherVersion,

            // Opciones de forma de pago
            ExistingPaymentPlatformTypes = Enum.GetValues(typeof(PaymentPlatformType)).Cast<PaymentPlatformType>().ToArray(),

            // Aviso de stock bajo
            WarnOnLowStock = source.WarnOnLowStock,

            // Series utilizadas por el centro de trabajo
            SelectedDeliveryNoteSerie = GetSerieDTO(source.DeliveryNoteSerie, DocumentType.DeliveryNote),
            SelectedSalesOrderSerie = GetSerieDTO(source.SalesOrderSerie, DocumentType.SalesOrder),
            SelectedStandardInvoiceSerie = GetSerieDTO(source.StandardInvoiceSerie, DocumentType.StandardInvoice),
            SelectedBasicInvoiceSerie = GetSerieDTO(source.BasicInvoiceSerie, DocumentType.BasicInvoice),
            SelectedStandardRefundSerie = GetSerieDTO(source.StandardRefundSerie, DocumentType.StandardRefund),
            SelectedBasicRefundSerie = GetSerieDTO(source.BasicRefundSerie, DocumentType.BasicRefund),

            // Pestaña Otros
            EnableAutoClose = source.AutoCloseTime != null,
            CompactLinesOnSale = source.CompactLinesOnSale,
            CompletePendingPreparationsInSystemCloseOut = source.CompletePendingPreparationsInSystemCloseOut,
            AutoCloseTime = new DateTime(1900, 1, 1, 0, 0, 0) + (source.AutoCloseTime ?? new TimeSpan(0, 0, 0)),
            ExistingSeries = serieRepository.FindAll().Where(x => !x.IsForTraining && !x.DocumentType.IsPurchase()).Select(x => serieMapper.Map(x)).ToArray(),

            // Pestaña Precuentas
            FixedTipSettings = new FixedTipSettingsDTO
            {
                TipPercentage = source.FixedTipSettings.TipRate * 100,
                TipTax = vatMapper.Map(source.FixedTipSettings.TipVat),
                TipType = source.FixedTipSettings.ApplyTo,
                TipIgnoreTicketDiscounts = source.FixedTipSettings.IgnoreTicketDiscounts
            },
            SuggestedTipSettings = new SuggestedTipSettingsDTO
            {
                Tip1Percentage = source.SuggestedTipsSettings.TipRate1 * 100,
                Tip2Percentage = source.SuggestedTipsSettings.TipRate2 * 100,
                Tip3Percentage = source.SuggestedTipsSettings.TipRate3 * 100,
                Tip4Percentage = source.SuggestedTipsSettings.TipRate4 * 100,
                Tip5Percentage = source.SuggestedTipsSettings.TipRate5 * 100
            },
            TipSettingsMode = source.TipSettingsMode,
            ExistingTipTaxes = vatRepository.FindAll().Where(v => v.Enabled).Select(v => vatMapper.Map(v)).ToArray(),
            ExistingTipTypes = EnumEx.GetValues(typeof(TicketType)).Cast<TicketType>().ToArray(),
            ExistingKitchenPrintTemplates = kitchenTemplateRepository.FindAll().Select(kitchenTemplateMapper.Map).ToArray(),
            KitchenPrintTemplate = source.KitchenPrintTemplate != null ? kitchenTemplateMapper.Map(source.KitchenPrintTemplate) : null,

            // Cargo por servicio
            ServiceChargePercentage = source.ServiceChargeSettings.Rate * 100,
            ServiceChargeVat = vatMapper.Map(source.ServiceChargeSettings.Vat),
            ServiceChargeType = source.ServiceChargeSettings.ApplyTo,
            ServiceChargeIngoreTicketDiscounts = source.ServiceChargeSettings.IgnoreTicketDiscounts,
            ExistingServiceChargeVats = vatRepository.FindAll().Where(v => v.Enabled).Select(v => vatMapper.Map(v)).ToArray(),
            ExistingServiceChargeTypes = EnumEx.GetValues(typeof(TicketType)).Cast<TicketType>().ToArray(),

            // Máquina vinculada
            LinkedMachineId = hubComms.LinkedMachineId,

            // Documentos
            CanCreateDocumentsInWebAdmin = source.CanCreateDocumentsInWebAdmin,
            WebDeliveryNoteSerie = GetSerieDTO(source.WebDeliveryNoteSerie, DocumentType.DeliveryNote),
            WebSalesOrderSerie = GetSerieDTO(source.WebSalesOrderSerie, DocumentType.SalesOrder),
            WebStandardInvoiceSerie = GetSerieDTO(source.WebStandardInvoiceSerie, DocumentType.StandardInvoice),
            WebBasicInvoiceSerie = GetSerieDTO(source.WebBasicInvoiceSerie, DocumentType.BasicInvoice),
            WebStandardRefundSerie = GetSerieDTO(source.WebStandardRefundSerie, DocumentType.StandardRefund),
            WebBasicRefundSerie = GetSerieDTO(source.WebBasicRefundSerie, DocumentType.BasicRefund),

            // Series adicionales
            AdditionalSeries = source.AdditionalSeries.Select(s => serieMapper.Map(s)).ToArray(),

            // Configuración de Email Alerts
            EmailSettings = GetEmailSettingsDTO(emailSettings),

            // Funcionalidades Extras
            EnableAutoClockOutMaxHours = source.AutoClockOutMaxHours != null,
            AutoClockOutMaxHours = new DateTime(1900, 1, 1, 0, 0, 0) + (source.AutoClockOutMaxHours ?? new TimeSpan(0, 0, 0)),
            EnableGStock = source.EnableGStock,
            GStockReference = source.GStockReference,
            EnableTablePayment = source.EnableTablePayment,
            TablePaymentSettingsFile = settingsFileMapper.Map(source.TablePaymentSettingsFile),
            ExistingTablePaymentSettingsFiles = settingsFileRepository.FindAll().Where(x => x.Type == SettingsFileType.CardProcessorTablePayment).Select(settingsFileMapper.Map).ToArray(),
            UseDeliveryNoteData = source.UseDeliveryNoteData,
            ExistingEmailAccounts = accountRepository.FindAll().Select(accountMapper.Map).ToArray(),
            EmailAccount = accountMapper.Map(source.EmailAccount),
            ExistingTicketBAIFiscalRegions = EnumEx.GetValues(typeof(TicketBAIFiscalRegion)).Cast<TicketBAIFiscalRegion>().ToArray(),
            SmartMenuPaymentSettings = new SmartMenuPaymentSettingsDTO
            {
                UPaySettings = upaySettings,
                AdyenSettings = adyenSettings,
                PlatformType = selectPaymentPlatform,
                ScanAndPaySettings = source.SmartMenuPaymentSettings.ScanAndPaySettings != null ? smartMenuOrderSettingsMapper.Map(source.SmartMenuPaymentSettings.ScanAndPaySettings) : new SmartMenuOrderSettingsInListDTO(),
                TableOrderSettings = source.SmartMenuPaymentSettings.TableOrderSettings != null ? smartMenuOrderSettingsMapper.Map(source.SmartMenuPaymentSettings.TableOrderSettings) : new SmartMenuOrderSettingsInListDTO(),
                DeliverySettings = source.SmartMenuPaymentSettings.DeliverySettings != null ? smartMenuOrderSettingsMapper.Map(source.SmartMenuPaymentSettings.DeliverySettings) : new SmartMenuOrderSettingsInListDTO(),
                TakeAwaySettings = source.SmartMenuPaymentSettings.TakeAwaySettings != null ? smartMenuOrderSettingsMapper.Map(source.SmartMenuPaymentSettings.TakeAwaySettings) : new SmartMenuOrderSettingsInListDTO(),
                DownloadTemplate = source.SmartMenuPaymentSettings.DownloadInvoiceTemplateId == null ? new PrintTemplateInListDTO() : printTemplateMapper.Map(printTemplateRepository.FindById(source.SmartMenuPaymentSettings.DownloadInvoiceTemplateId.Value)),
            },

            // Facturación Electrónica
            EnableTicketBAI = source.EnableTicketBAI,
            EnableTicketBAICommunications = source.EnableTicketBAICommunications,
            TicketBAISettings = GetTicketBAISettings(source),

            EnableVerifactu = source.EnableVerifactu,
            SifSettings = GetSifSettings(source),

            EnableScedulePreparation = source.EnableSchedulePreparation,
            SchedulePreparationTime = new DateTime(1900, 1, 1, 0, 0, 0) + (source.SchedulePreparationTime ?? new TimeSpan(0, 0, 0)),

            NewPosCustomerValidForAllPosGroups = newPosCustomerValidForAllPosGroups,
            NewPosCustomerValidPosGroups = newPosCustomerValidPosGroups,
            ExistingPosGroups = posGroups,
            ExistingSmartMenuOrderSettings = smartMenuOrderSettings,
            ExistingSifSettings = sifSettings,
            ExistingCategories = existingCategories,

            ExistingTicketBAICertTypes = EnumEx.GetValues(typeof(TicketBAICertType)).Cast<TicketBAICertType>().ToArray(),
            ExistingTaxRegimes = EnumEx.GetValues(typeof(TicketBAITaxRegime)).Cast<TicketBAITaxRegime>().ToArray(),

            MaxAllowedBasicInvoicePaymentAmount = source.MaxAllowedBasicInvoicePaymentAmount,

            ExistingPrintTemplates = printTemplateRepository.FindAll().Select(printTemplateMapper.Map).ToArray(),
            DBLanguage = converter.GetName(source.DBLanguageCode),
            AvailableDBLanguages = languageProvider.GetAvailableLanguageCodes().Where(x => x != Language.DEFAULT.Code).Select(x => converter.GetName(x)).ToArray(),

            // Escala en precio productos
            UseScalePrice = source.UseScalePrice,
            AdditionalPrintTemplates = source.AdditionalPrintTemplates.Select(printTemplateMapper.Map).ToArray(),

            MyAgoraEnabled = source.MyAgoraConfiguration.Enabled,
            MyAgoraSendPosCloseOut = source.MyAgoraConfiguration.SendPosCloseOut,
            MyAgoraSendSystemCloseOut = source.MyAgoraConfiguration.SendSystemCloseOut,
            MyAgoraSendTicketPreview = source.MyAgoraConfiguration.SendTicketPreview,
            SelectedMyAgoraAccounts = source.MyAgoraConfiguration.MyAgoraAccounts.Select(myAgoraAccountMapper.Map).ToArray(),
            ExistingMyAgoraAccounts = myAgoraAccountRepository.FindAll().Select(myAgoraAccountMapper.Map).ToArray(),
        };

        // The DTO is returned as built. Any exception from a repository lookup or from reading the
        // TicketBAI certificate propagates out of Map, so no partial DTO is ever returned.
        return result;

    }

    /// <summary>
    /// Obtener el DTO para presentar los parámetros de configuración de TicketBAI.
    /// </summary>
    /// <param name="workplace">Centro de trabajo</param>
    /// <returns>Información de configuración TicketBAI simplificada.</returns>
    private TicketBAISettingsDTO GetTicketBAISettings(Workplace workplace)
    {
        // When TicketBAI is disabled, an empty settings DTO is returned and the stored TicketBAI
        // configuration is not read at all. This early return is also what keeps the precondition
        // in GetTicketBAICertificateInfo from failing on this path.
        if (!workplace.EnableTicketBAI)
            return new TicketBAISettingsDTO();

        // From here TicketBAI is enabled. cfg is then read for every field, including the
        // certificate data and password.
        var cfg = workplace.TicketBAISettings;

        // A set surcharge category id is looked up by id. If no category is found, a new blank
        // Category is mapped instead. So the DTO holds an empty category both when no id is set
        // and when the id matches nothing.
        CategoryInListDTO surchargeCategory = cfg.SurchargeCategoryId.HasValue
                    ? categoryMapper.Map(categoryRepository.FindById(cfg.SurchargeCategoryId.Value) ?? new Category())
                    : new CategoryInListDTO();

        // The certificate is sent both as raw file content with its file name and as parsed
        // details through CertInfo. A certificate that cannot be opened with the stored password
        // therefore fails the whole mapping, not just the certificate details.
        return new TicketBAISettingsDTO
        {
            CertFile = new FileContentDTO
            {
                Data = workplace.TicketBAISettings.CertFileContent,
                FileName = workplace.TicketBAISettings.CertFileName
            },
            CertPassword = cfg.CertPassword,
            Cif = cfg.Cif,
            FiscalName = cfg.FiscalName,
            FiscalRegion = cfg.FiscalRegion,
            CertInfo = GetTicketBAICertificateInfo(workplace),
            CertType = cfg.CertType,
            Epigraph = cfg.Epigraph,
            SkipCertValidation = cfg.SkipCertVerification,
            TaxRegime = cfg.TaxRegime,
            SurchargeCategory = surchargeCategory,
            AcceptPaymentCriteria = cfg.AcceptPaymentCriteria,
            AdditionalEpigraphs = cfg.AdditionalEpigraphs.Select(GetAdditionalEpigraphDTO).ToArray()
        };
    }

    /// <summary>
    /// Obtiene el DTO de configuración para verificactu.
    /// </summary>
    /// <param name="workplace">Centro de trabajo.</param>
    /// <returns>DTO de configuración para verificactu.</returns>
    private SifSettingsInListDTO GetSifSettings(Workplace workplace)
    {
        // The selected SIF settings are mapped only when Verifactu is enabled. Otherwise an empty
        // DTO is returned and workplace.SifSettings is not touched.
        return !workplace.EnableVerifactu
                 ? new SifSettingsInListDTO()
                 : sifSettingsMapper.Map(workplace.SifSettings);
    }

    /// <summary>
    /// Obtiene el DTO de configuración de epígrafe adicional.
    /// </summary>
    /// <param name="additionalEpigraph"> Epígrafe adicional</param>
    /// <returns>DTO del epígrafe adicional.</returns>
    private AdditionalEpigraphDTO GetAdditionalEpigraphDTO(AdditionalEpigraph additionalEpigraph)
    {
        // Each additional epigraph keeps its category, mapped with the same category mapper used
        // for the category list, and its epigraph value as stored.
        return new AdditionalEpigraphDTO
        {
            Category = categoryMapper.Map(additionalEpigraph.Category),
            Epigraph = additionalEpigraph.Epigraph,
        };
    }


    /// <summary>
    /// Obtiene la información del certificado para TicketBAI.
    /// </summary>
    /// <param name="workplace">Centro de trabajo.</param>
    /// <returns>Información del certificado configurado en el workplace.</returns>
    private CertificateInfoDTO GetTicketBAICertificateInfo(Workplace workplace)
    {
        // The precondition is that TicketBAI must be enabled, and Check.Require fails otherwise.
        // GetTicketBAISettings calls this only after its own enabled check, so that path always
        // meets it.
        Check.Require(workplace.EnableTicketBAI, "Debe estar habilitado TicketBAI");

        // The certificate content and password both come from the workplace's TicketBAI settings,
        // the same values sent as CertFile and CertPassword.
        var cfg = workplace.TicketBAISettings;
        // The stored bytes are read as a PKCS#12 file using the stored password. If the content or
        // the password is wrong, the loader throws, and nothing here catches the error.
        // Mono reads the PKCS#12 only through the certificate's constructor.
        var certificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(cfg.CertFileContent, cfg.CertPassword, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.DefaultKeySet);

        // Subject and issuer are both read as the simple name, with forIssuer selecting which one,
        // rather than as full distinguished names. The version number is sent as text, and the
        // validity dates as DateTime values.
        return new CertificateInfoDTO
        {
            Workplace = workplace.Name,
            Subject = certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, forIssuer: false),
            Issuer = certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, forIssuer: true),
            NotAfter = certificate.NotAfter,
            NotBefore = certificate.NotBefore,
            SignatureAlgorithm = certificate.SignatureAlgorithm.FriendlyName,
            SerialNumber = certificate.SerialNumber,
            Thumbprint = certificate.Thumbprint,
            Version = certificate.Version.ToString()
        };
    }

    /// <summary>
    /// Obtiene una serie a DTO solamente si existe una.
    /// </summary>
    /// <param name="existingSerie">Serie existente que se convertirá a DTO.</param>
    /// <param name="defaultDocumentType">Tipo de documento predeterminado cuando no existe una serie.</param>
    /// <returns>DTO de una serie existente o uno para Id 0 y el tipo pasado por la serie.</returns>
    private SerieInListDTO GetSerieDTO(Serie existingSerie, DocumentType defaultDocumentType)
    {
        // When no series is assigned, a placeholder with Id 0 is returned instead of null. It
        // carries the document type the slot expects, so every series slot in the result has an
        // object with a known type.
        if (existingSerie == null)
        {
            // An Id of 0 marks "no series chosen" for the given document type. For example, a
            // missing delivery-note series becomes Id 0 with Type DeliveryNote.
            return new SerieInListDTO
            {
                Id = 0,
                Type = defaultDocumentType
            };
        }
        // An existing series is mapped as is. Its own document type is used, and
        // defaultDocumentType is ignored.
        return serieMapper.Map(existingSerie);
    }

    /// <summary>
    /// Obtiene un DTO con las opciones de configuración de emails.
    /// </summary>
    /// <param name="emailSettings">Workplaceemailsettings</param>
    /// <returns>Un DTO que contiene las opciones de configuración de email.</returns>
    private WorkplaceEmailSettingsDTO GetEmailSettingsDTO(WorkplaceEmailSettings emailSettings)
    {
        // Only the footer is carried over from the workplace email settings. Those settings are
        // either the loaded ones or, for a workplace with Id zero or less, the new defaults
        // created in Map.
        return new WorkplaceEmailSettingsDTO
        {
            Footer = emailSettings.Footer
        };
    }

}

/*
 * Builds the edit view of one point-of-sale terminal: Map reads the terminal's current settings
 * and pairs each with the full list of values the form can offer. Enum choice lists come from the
 * enum types themselves. Stored choices (templates, settings files, preparation types, display
 * profiles, warehouses, groups, other terminals and sale locations) come from repositories and go
 * through injected mappers. The terminal's own sub-objects are converted by their own mappers.
 * Each call queries the repositories and the printer manager afresh and keeps no state between
 * calls apart from the injected dependencies.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Printing;
using CALVILIO.POS.Server.Extensions;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Builds the edit form for one terminal: its current values plus every choice list the form
    /// offers, so one call gives the client all it needs to edit without further lookups.
    /// </summary>
    public class PosToPosForEditionDTOMapper :
        IMapper<PosBase, PosForEditionDTO>
    {
        /// <summary>
        /// Most repositories here work in a pair with the mapper for the same entity: the
        /// repository supplies every stored entry and the mapper turns each into the list DTO the
        /// form shows. The template mapper also converts the terminal's own ticket, invoice and
        /// delivery note templates.
        /// </summary>
        private readonly IPrintTemplateRepository templateRepository;
        private readonly IMapper<PrintTemplate, PrintTemplateInListDTO> templateMapper;

        private readonly IMapper<PreparationType, PreparationTypeInListDTO> preparationTypeMapper;

        /// <summary>
        /// Its installed printer list goes into ExistingPrinters as returned, without mapping.
        /// Printer names stored on the terminal are copied separately and are not checked against
        /// this list here.
        /// </summary>
        private readonly IPrinterManager printerManager;
        /// <summary>
        /// These four mappers convert the terminal's own sub-objects (scale, report options,
        /// customer display, default location) rather than building choice lists.
        /// </summary>
        private readonly IMapper<ScaleConfiguration, ScaleConfigurationDTO> scaleConfigurationMapper;
        private readonly IMapper<BalanceReportOptions, BalanceReportOptionsDTO> reportOptionsMapper;
        private readonly IMapper<CustomerDisplayConfiguration, CustomerDisplayConfigurationDTO> displayConfigurationMapper;
        private readonly IMapper<DefaultLocation, DefaultLocationDTO> defaultLocationMapper;
        /// <summary>
        /// Read only when the source is a Pos, through GetExistingDefaultLocations.
        /// </summary>
        private readonly ISaleCenterRepository saleCenterRepository;
        /// <summary>
        /// Maps each kitchen printer the terminal owns. The result is the terminal's own printer
        /// set, not a choice list.
        /// </summary>
        private readonly IMapper<KitchenPrinter, KitchenPrinterForEditionDTO> kitchenPrinterMapper;
        private readonly IActionDisplayProfileRepository displayProfileRepository;
        private readonly IMapper<ActionDisplayProfile, ActionDisplayProfileInListDTO> displayProfileMapper;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly IMapper<Warehouse, WarehouseInListDTO> warehouseMapper;
        private readonly IMapper<PosGroup, PosGroupInListDTO> posGroupMapper;
        private readonly IPosGroupRepository posGroupRepository;
        private readonly IPreparationTypeRepository preparationTypeRepository;
        private readonly ISettingsFileRepository settingsFileRepository;
        private readonly IMapper<SettingsFile, SettingsFileInListDTO> settingsFileMapper;
        /// <summary>
        /// Used both for the candidate master list and for the current master. Both therefore have
        /// the same DTO shape, so the form can match one against the other.
        /// </summary>
        private readonly IMapper<PosBase, PosInListDTO> posMapper;
        private readonly IPosRepository posRepository;

        /// <summary>
        /// Every dependency comes in through the constructor. A few fields are assigned twice
        /// below; the second write stores the same argument, so the result is unchanged.
        /// </summary>
        public PosToPosForEditionDTOMapper(IPrintTemplateRepository templateRepository,
            IMapper<PrintTemplate, PrintTemplateInListDTO> templateMapper,
            IPrinterManager printerManager,
            IMapper<ScaleConfiguration, ScaleConfigurationDTO> scaleConfigurationMapper,
            IMapper<BalanceReportOptions, BalanceReportOptionsDTO> reportOptionsMapper,
            IMapper<CustomerDisplayConfiguration, CustomerDisplayConfigurationDTO> displayConfigurationMapper,
            IMapper<DefaultLocation, DefaultLocationDTO> defaultLocationMapper,
            ISaleCenterRepository saleCenterRepository,
            IMapper<KitchenPrinter, KitchenPrinterForEditionDTO> kitchenPrinterMapper,
            IActionDisplayProfileRepository displayProfileRepository,
            IMapper<ActionDisplayProfile, ActionDisplayProfileInListDTO> displayProfileMapper,
            IWarehouseRepository warehouseRepository,
            IMapper<Warehouse, WarehouseInListDTO> warehouseMapper,
            IMapper<PosGroup, PosGroupInListDTO> posGroupMapper,
            IPosGroupRepository posGroupRepository,
            IPreparationTypeRepository preparationTypeRepository,
            IMapper<PreparationType, PreparationTypeInListDTO> preparationTypeMapper,
            ISettingsFileRepository settingsFileRepository,
            IMapper<SettingsFile, SettingsFileInListDTO> settingsFileMapper,
            IMapper<PosBase, PosInListDTO> posMapper,
            IPosRepository posRepository)
        {
            // Arguments are stored without null checks. A missing dependency only fails when Map
            // first uses it.
            this.templateRepository = templateRepository;
            this.displayProfileMapper = displayProfileMapper;
            this.warehouseRepository = warehouseRepository;
            this.warehouseMapper = warehouseMapper;
            this.posGroupMapper = posGroupMapper;
            this.posGroupRepository = posGroupRepository;
            this.preparationTypeRepository = preparationTypeRepository;
            this.preparationTypeMapper = preparationTypeMapper;
            this.settingsFileRepository = settingsFileRepository;
            this.settingsFileMapper = settingsFileMapper;
            this.posMapper = posMapper;
            this.posRepository = posRepository;
            this.displayProfileRepository = displayProfileRepository;
            this.kitchenPrinterMapper = kitchenPrinterMapper;
            this.saleCenterRepository = saleCenterRepository;
            this.defaultLocationMapper = defaultLocationMapper;
            this.displayConfigurationMapper = displayConfigurationMapper;
            this.reportOptionsMapper = reportOptionsMapper;
            this.scaleConfigurationMapper = scaleConfigurationMapper;
            this.printerManager = printerManager;
            this.templateMapper = templateMapper;
            this.saleCenterRepository = saleCenterRepository;
            this.posGroupMapper = posGroupMapper;
        }

        /// <summary>
        /// Only reads from the source. Sub-objects such as CashControl, CardProcessor,
        /// AutoCloseSession and the ticket, invoice and delivery note options are dereferenced
        /// without checks, so a null one throws NullReferenceException instead of giving a partial
        /// result.
        /// </summary>
        public PosForEditionDTO Map(PosBase source)
        {
            // Deferred query. It runs against the repository only when ToArray is called while
            // building the result, not at this line.
            var printTemplates = templateRepository.FindAll().Select(t => templateMapper.Map(t));
            // The WhenPrint choices are produced by the description helper, and each current
            // DefaultWhenPrint is turned into text with GetDescription. The client therefore
            // compares the selected value with the choices as text, and both helpers must stay in
            // step for the match to hold.
            var existingWhenPrint = EnumEx.GetDescriptions<WhenPrint>();
            // Enum.GetValues returns an array whose runtime type is PosType[], so the direct cast
            // succeeds. Values come in order of their underlying numbers.
            var existingPosTypes = (PosType[])Enum.GetValues(typeof(PosType));
            var existingCustomerDisplayTypes = (CustomerDisplayType[])Enum.GetValues(typeof(CustomerDisplayType));

            // Cast plus ToArray gives the same result as the direct array cast used above. For
            // this list and the translation policies, the form receives every defined enum value.
            var existingFlowActions = Enum.GetValues(typeof(FlowAction)).Cast<FlowAction>().ToArray();
            var existingSoldProductTranslationPolicy = Enum.GetValues(typeof(SoldProductTranslationPolicy)).Cast<SoldProductTranslationPolicy>().ToArray();

            // The terminal's own scale, report and customer display settings are converted by
            // their dedicated mappers and passed through unchanged into the result.
            var scale = this.scaleConfigurationMapper.Map(source.Scale);
            var reportOptions = this.reportOptionsMapper.Map(source.ReportOptions);
            var customerDisplayConfiguration = this.displayConfigurationMapper.Map(source.CustomerDisplay);

            // Only the Enabled flags are read here. The settings file choice below depends on the
            // same CashControl.Enabled value.
            var useCashControl = source.CashControl.Enabled;
            var useCardProcessor = source.CardProcessor.Enabled;
            var useCashControlBlindOpening = source.CashControl.UseBlindOpening;

            // Printer names are plain strings taken as stored. Nothing here checks whether they
            // are still installed.
            var cashdrawerPrinterName = source.CashdrawerPrinter;
            var couponPrinterName = source.CouponPrinter;

            // Only a Pos gets the list of sale locations. Any other PosBase gets an empty array,
            // so the form offers no locations to choose from.
            var existingDefaultLocations = source is Pos
                ? GetExistingDefaultLocations()
                : new DefaultLocationDTO[] { };

            // Copied as stored, like the other simple flags.
            var enableFingerprintReader = source.UseFingerprintReader;

            // Mapped later whatever the terminal type, so a non-Pos terminal still reports its
            // default location even though its choice list is empty.
            var defaultLocation = source.DefaultLocation;

            // The delivery note values are gathered here in the same four parts (template,
            // printer, WhenPrint description, copies) that the ticket and invoice values use
            // inside the initializer below.
            var deliveryNoteTemplate = templateMapper.Map(source.DeliveryNoteOptions.PrintTemplate);
            var deliveryNotePrinterName = source.DeliveryNoteOptions.PrinterName;
            var deliveryNoteDefaultWhenPrint = source.DeliveryNoteOptions.DefaultWhenPrint.GetDescription();
            var deliveryNoteNumberOfCopies = source.DeliveryNoteOptions.NumberOfCopies;

            // Enabled and Seconds are passed on separately, so the form keeps the delay value even
            // when auto-close is switched off.
            var enableAutoCloseSession = source.AutoCloseSession.Enabled;
            var secondsToAutoCloseSession = source.AutoCloseSession.Seconds;

            // When cash control is off, an empty DTO stands in for the file and the stored
            // SettingsFile is never mapped. A disabled terminal with no file therefore does not
            // reach the mapper.
            var cashControlSettingsFile = source.CashControl.Enabled
                ? this.settingsFileMapper.Map(source.CashControl.SettingsFile)
                : new SettingsFileInListDTO();
            // Settings files are loaded once and split by type below, so a file shows in only the
            // list matching its SettingsFileType.
            var settingsFiles = this.settingsFileRepository.FindAll();
            // Files of any other type appear in neither this list nor the card processor list.
            var cashControlSettingsFiles = settingsFiles.Where(x => x.Type == SettingsFileType.CashControl).Select(this.settingsFileMapper.Map).ToArray();
            // Unlike cash control, the card processor file is mapped whether or not the processor
            // is enabled.
            var cardProcessorSettingsFile = this.settingsFileMapper.Map(source.CardProcessor.SettingsFile);
            // Filters the same loaded set as the cash control list, by the other file type.
            var cardProcessorSettingsFiles = settingsFiles.Where(x => x.Type == SettingsFileType.CardProcessor).Select(this.settingsFileMapper.Map).ToArray();

            // Possible masters are every other terminal that is not itself a slave. This keeps the
            // terminal from being listed as its own master and stops slaves from being chained
            // under slaves.
            var existingMasters = this.posRepository.FindAll().Where(x => !x.Equals(source)).Where(x => !x.IsSlave).Select(this.posMapper.Map).ToArray();

            // Repository queries in the initializer run in member order, and the deferred template
            // query runs at ExistingPrintTemplates. Missing references are handled differently. A
            // null ActionDisplayProfile stays null. A null Group and the Master of a non-slave
            // both become empty DTOs, so the client must tell "none" apart by content rather than
            // by null. Warehouse is mapped with no null check at all.
            return new PosForEditionDTO
            {
                Id = source.Id,
                Name = source.Name,

                TicketTemplate = templateMapper.Map(source.TicketOptions.PrintTemplate),
                TicketPrinterName = source.TicketOptions.PrinterName,
                TicketDefaultWhenPrint = source.TicketOptions.DefaultWhenPrint.GetDescription(),
                TicketNumberOfCopies = source.TicketOptions.NumberOfCopies,

                BasicInvoiceTemplate = templateMapper.Map(source.BasicInvoiceOptions.PrintTemplate),
                BasicInvoicePrinterName = source.BasicInvoiceOptions.PrinterName,
                BasicInvoiceDefaultWhenPrint = source.BasicInvoiceOptions.DefaultWhenPrint.GetDescription(),
                BasicInvoiceNumberOfCopies = source.BasicInvoiceOptions.NumberOfCopies,

                StandardInvoiceTemplate = templateMapper.Map(source.StandardInvoiceOptions.PrintTemplate),
                StandardInvoicePrinterName = source.StandardInvoiceOptions.PrinterName,
                StandardInvoiceDefaultWhenPrint = source.StandardInvoiceOptions.DefaultWhenPrint.GetDescription(),
                StandardInvoiceNumberOfCopies = source.StandardInvoiceOptions.NumberOfCopies,

                DeliveryNoteTemplate = deliveryNoteTemplate,
                DeliveryNotePrinterName = deliveryNotePrinterName,
                DeliveryNoteDefaultWhenPrint = deliveryNoteDefaultWhenPrint,
                DeliveryNoteNumberOfCopies = deliveryNoteNumberOfCopies,

                UseCashControl = useCashControl,
                CashControlSettingsFile = cashControlSettingsFile,
                ExistingCashControlSettingsFiles = cashControlSettingsFiles,

                UseCardProcessor = useCardProcessor,
                CardProcessorSettingsFile = cardProcessorSettingsFile,
                ExistingCardProcessorSettingsFiles = cardProcessorSettingsFiles,

                ExistingWhenPrint = existingWhenPrint.ToArray(),
                ExistingPrintTemplates = printTemplates.ToArray(),

                UseAutomaticPreparation = source.UseAutomaticPreparation,
                ShowTicketPreviewBeforePrint = source.ShowTicketPreviewBeforePrint,
                
                MakeBalanceOnCloseDay = source.MakeBalanceOnCloseDay,
                KitchenPrinters = source.KitchenPrinters.Select(x => this.kitchenPrinterMapper.Map(x)).ToArray(),
                ExistingPreparationTypes = this.preparationTypeRepository.FindAll().Select(x => this.preparationTypeMapper.Map(x)).ToArray(),
                ExistingPrinters = this.printerManager.GetInstalledPrinters(),
                
                Type = source.Type,
                AllowCashTransactions = source.AllowCashTransactions,
                ExistingPosTypes = existingPosTypes.ToArray(),

                ExistingFlowActions = existingFlowActions.ToArray(),
                AfterCloseTicketAction = source.AfterCloseTicketAction,
                AfterPrepareTicketAction = source.AfterPrepareTicketAction,
                AfterPrintTicketAction = source.AfterPrintTicketAction,
                AfterOpenCashdrawerAction = source.AfterOpenCashdrawerAction,

                SoldProductTranslationPolicy = source.SoldProductTranslationPolicy,
                ExistingSoldProductTranslationPolicies = existingSoldProductTranslationPolicy,

                ScaleConfiguration = scale,
                ReportOptions = reportOptions,
                CustomerDisplayConfiguration = customerDisplayConfiguration,

                CashdrawerPrinterName = cashdrawerPrinterName,
                CouponPrinterName = couponPrinterName,
                DefaultLocation = this.defaultLocationMapper.Map(defaultLocation),
                ExistingDefaultLocations = existingDefaultLocations,

                PrintTotalBalanceOnCloseDay = source.PrintTotalBalanceOnCloseDay,
                ShowLastSaleInLoginView = source.ShowLastSaleInLoginView,
                ShowLastSaleInSelectLocationView = source.ShowLastSaleInSelectLocationView,

                WarnOnTicketCreatedByOtherUser = source.WarnOnTicketCreatedByOtherUser,
                WarnOnTicketInUseByOtherUser = source.WarnOnTicketInUseByOtherUser,
                
                ActionDisplayProfile = source.ActionDisplayProfile != null ? this.displayProfileMapper.Map(source.ActionDisplayProfile) : null,
                ExistingActionDisplayProfiles = this.displayProfileRepository.FindAll().Select(x => this.displayProfileMapper.Map(x)).ToArray(),
                
                Warehouse = this.warehouseMapper.Map(source.Warehouse),
                ExistingWarehouses = this.warehouseRepository.FindAll().Select(this.warehouseMapper.Map).ToArray(),
                
                Group = source.Group != null ? this.posGroupMapper.Map(source.Group) : new PosGroupInListDTO(), 
                ExistingGroups = this.posGroupRepository.FindAll().Select(this.posGroupMapper.Map).ToArray(),
                
                EnableAutoCloseSession = enableAutoCloseSession,
                SecondsToAutoCloseSession = secondsToAutoCloseSession,
                
                UseCashControlBlindOpening = useCashControlBlindOpening,

                ExistingCustomerDisplayTypes = existingCustomerDisplayTypes,
                EnableFingerprintReader = enableFingerprintReader,

                OnSelectLocationAction = source.OnSelectLocationAction,
                ExistingOnSelectLocationActions = Enum.GetValues(typeof(OnSelectLocationAction)).Cast<OnSelectLocationAction>().ToArray(),

                AllowPrintTicketGift = source.AllowPrintTicketGift,

                SearchMode = source.SearchMode.GetDescription(),
                ExistingSearchModes = EnumEx.GetDescriptions<SearchMode>(),

                ExistingMasters = existingMasters,
                Master = source.IsSlave ? this.posMapper.Map(source.Master) : new PosInListDTO(),
                DefaultInitialAmount = source.DefaultInitialAmount,
            };
        }

        /// <summary>
        /// Flattens every location of every sale center into one entry per location, each paired
        /// with its center. For example, two centers with three and two locations give five
        /// entries. A center with no locations adds nothing.
        /// </summary>
        private DefaultLocationDTO[] GetExistingDefaultLocations()
        {
            // One entry per location, in repository order of centers and then each center's
            // location order. Each entry keeps both GetFullName and the plain Name of its center.
            // A center whose Locations is null would throw here, since it is enumerated without a
            // check.
            return this.saleCenterRepository.FindAll()
                 .SelectMany(sc => sc.Locations.Select(l => new DefaultLocationDTO
                 {
                     SaleCenterId = sc.Id,
                     SaleCenterFullName = sc.GetFullName(),
                     SaleCenterName = sc.Name,
                     SaleLocationName = l.Name,
                 }))
                .ToArray();
        }
    }
}

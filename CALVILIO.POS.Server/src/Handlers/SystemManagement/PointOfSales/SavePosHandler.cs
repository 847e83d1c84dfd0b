/*
 * Two things happen here: a point of sale is created or updated from its edition DTO, and the
 * result is saved with an audit entry in a single transaction. Handle opens the transaction, asks
 * GetPos for the entity, saves it, registers the audit event and only then commits. GetPos either
 * asks the factory for a new POS or loads the existing one. It then copies the DTO onto the entity
 * field by field and resolves referenced entities (print templates, warehouse, group, master POS,
 * settings files, display profile) through their repositories by id. Several fields are not copied
 * as given but depend on other settings, such as the POS type, a master POS or an enabling switch.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointOfSales
{
    public class SavePosHandler : AbstractMessageHandler<SavePosRequest>
    {
        private readonly IPosRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IPrintTemplateRepository templateRepository;
        private readonly IPosFactory factory;
        private readonly IActionDisplayProfileRepository displayProfileRepository;
        private readonly IMapper<DefaultLocationDTO, DefaultLocation> defaultLocationMapper;
        private readonly IMapper<KitchenPrinterForEditionDTO, Domain.Kitchen.Printers.KitchenPrinter> kitchenPrinterMapper;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly IPosGroupRepository posGroupRepository;
        private readonly ICustomerDisplayConfigurationService customerDisplayConfigurationService;
        private readonly ISettingsFileRepository settingsFileRepository;

        public SavePosHandler(IPosRepository repository, IAuditEventDAO auditory, IPrintTemplateRepository templateRepository, IPosFactory factory, IMapper<DefaultLocationDTO, DefaultLocation> defaultLocationMapper, IMapper<KitchenPrinterForEditionDTO, Domain.Kitchen.Printers.KitchenPrinter> kitchenPrinterMapper, IActionDisplayProfileRepository displayProfileRepository, IWarehouseRepository warehouseRepository, IPosGroupRepository posGroupRepository, ICustomerDisplayConfigurationService customerDisplayConfigurationService, ISettingsFileRepository settingsFileRepository)
        {
            this.repository = repository;
            this.displayProfileRepository = displayProfileRepository;
            this.warehouseRepository = warehouseRepository;
            this.posGroupRepository = posGroupRepository;
            this.customerDisplayConfigurationService = customerDisplayConfigurationService;
            this.settingsFileRepository = settingsFileRepository;
            this.kitchenPrinterMapper = kitchenPrinterMapper;
            this.defaultLocationMapper = defaultLocationMapper;
            this.factory = factory;
            this.templateRepository = templateRepository;
            this.auditory = auditory;
        }

        public override AbstractMessage Handle(SavePosRequest message)
        {
            AbstractMessage response;

            using (IGenericTransaction transaction = CALVILIO.Stack.Persistence.UnitOfWork.Current.BeginTransaction())
            {
                PosBase pos = GetPos(message.Data);
                repository.Save(pos);

                // The audit event is registered before Commit, so it belongs to the same
                // transaction as the saved POS.
                auditory.Register(Audit.Event(AuditEventType.POS_Save, message)
                                       .Text(Msg.MSG_POS_SAVED, Audit.String(pos))
                                       .Details(Audit.Details(pos)));
                transaction.Commit();
                response = new SavePosResponse();
            }
            return response;
        }

        private PosBase GetPos(PosForEditionDTO dto)
        {
            // An Id of 0 marks a POS that does not exist yet, so the factory builds it from the
            // name and type; any other Id loads the stored POS, which is then overwritten by the
            // DTO.
            PosBase pos = dto.Id == 0 ? this.factory.Create(dto.Name, dto.Type) : this.repository.FindById(dto.Id);

            pos.Name = dto.Name.Trim();
            pos.AllowCashTransactions = dto.AllowCashTransactions;
            
            //Ticket
            pos.TicketOptions.DefaultWhenPrint = dto.TicketDefaultWhenPrint.ToEnum<WhenPrint>();
            pos.TicketOptions.PrinterName = dto.TicketPrinterName;
            // The template, group, master, settings-file, display-profile, default-location and
            // scale parts of the DTO are dereferenced without null checks, so they must be present
            // even when unused; only Warehouse may be null.
            pos.TicketOptions.PrintTemplate = templateRepository.FindById(dto.TicketTemplate.Id);
            pos.TicketOptions.NumberOfCopies = dto.TicketNumberOfCopies;
            // Each of the four document blocks calls ResetPrintMode only after its printer,
            // template, default print moment and copies have been assigned; a new document block
            // should keep that order.
            pos.TicketOptions.ResetPrintMode();

            //BasicInvoice
            pos.BasicInvoiceOptions.DefaultWhenPrint = dto.BasicInvoiceDefaultWhenPrint.ToEnum<WhenPrint>();
            pos.BasicInvoiceOptions.PrinterName = dto.BasicInvoicePrinterName;
            pos.BasicInvoiceOptions.PrintTemplate = templateRepository.FindById(dto.BasicInvoiceTemplate.Id);
            pos.BasicInvoiceOptions.NumberOfCopies = dto.BasicInvoiceNumberOfCopies;
            pos.BasicInvoiceOptions.ResetPrintMode();

            //StandardInvoice
            pos.StandardInvoiceOptions.PrinterName = dto.StandardInvoicePrinterName;
            pos.StandardInvoiceOptions.PrintTemplate = templateRepository.FindById(dto.StandardInvoiceTemplate.Id);
            pos.StandardInvoiceOptions.DefaultWhenPrint = dto.StandardInvoiceDefaultWhenPrint.ToEnum<WhenPrint>();
            pos.StandardInvoiceOptions.NumberOfCopies = dto.StandardInvoiceNumberOfCopies;
            pos.StandardInvoiceOptions.ResetPrintMode();

            //Delivery Note
            pos.DeliveryNoteOptions.PrinterName = dto.DeliveryNotePrinterName;
            pos.DeliveryNoteOptions.PrintTemplate = templateRepository.FindById(dto.DeliveryNoteTemplate.Id);
            pos.DeliveryNoteOptions.DefaultWhenPrint = dto.DeliveryNoteDefaultWhenPrint.ToEnum<WhenPrint>();
            pos.DeliveryNoteOptions.NumberOfCopies = dto.DeliveryNoteNumberOfCopies;
            pos.DeliveryNoteOptions.ResetPrintMode();

            pos.UseAutomaticPreparation = dto.UseAutomaticPreparation;
            pos.ShowTicketPreviewBeforePrint = dto.ShowTicketPreviewBeforePrint;
            pos.WarnOnTicketCreatedByOtherUser = dto.WarnOnTicketCreatedByOtherUser;
            pos.WarnOnTicketInUseByOtherUser = dto.WarnOnTicketInUseByOtherUser;
            // Balancing on day close is only kept for a POS without a master: with Master.Id 5 and
            // MakeBalanceOnCloseDay true, the stored value is false.
            pos.MakeBalanceOnCloseDay = dto.Master.Id == 0 && dto.MakeBalanceOnCloseDay;
            // Every kitchen printer DTO is mapped to a domain printer, and the resulting array is
            // handed over in one SetKitchenPrinters call.
            pos.SetKitchenPrinters(dto.KitchenPrinters.Select(x => kitchenPrinterMapper.Map(x)).ToArray());
            
            pos.AfterCloseTicketAction = dto.AfterCloseTicketAction;
            pos.AfterPrintTicketAction = dto.AfterPrintTicketAction;
            pos.AfterPrepareTicketAction = dto.AfterPrepareTicketAction;
            pos.AfterOpenCashdrawerAction = dto.AfterOpenCashdrawerAction;
            pos.SoldProductTranslationPolicy = dto.SoldProductTranslationPolicy;
            pos.PrintTotalBalanceOnCloseDay = dto.PrintTotalBalanceOnCloseDay;

            //Print report close day options
            pos.ReportOptions.IncludeFamilySales = dto.ReportOptions.IncludeFamilySales;
            // Product sales depend on family sales: IncludeFamilySales false with
            // IncludeProductSales true stores false for both.
            pos.ReportOptions.IncludeProductSales = dto.ReportOptions.IncludeFamilySales && dto.ReportOptions.IncludeProductSales;
            pos.ReportOptions.IncludeUserSales = dto.ReportOptions.IncludeUserSales;
            pos.ReportOptions.IncludeTableCompanionsSummary = dto.ReportOptions.IncludeTableCompanionsSummary;
            pos.ReportOptions.IncludeDiscrepancyAmount = dto.ReportOptions.IncludeDiscrepancyAmount;
            pos.ReportOptions.IncludeInvitationsByUser = dto.ReportOptions.IncludeInvitationsByUser;
            pos.ReportOptions.IncludeSaleCenterSales = dto.ReportOptions.IncludeSaleCenterSales;
            pos.ReportOptions.IncludeCancellationsByUser = dto.ReportOptions.IncludeCancellationsByUser;
            pos.ReportOptions.IncludeProductReturns = dto.ReportOptions.IncludeProductReturns;
            pos.ReportOptions.IncludeUserPayments = dto.ReportOptions.IncludeUserPayments;
            pos.ReportOptions.IncludeVerificationCode = dto.ReportOptions.IncludeVerificationCode;
            pos.ReportOptions.IncludePaymentTips = dto.ReportOptions.IncludePaymentTips;
            pos.ReportOptions.IncludePendingOperations = dto.ReportOptions.IncludePendingOperations;
            pos.ReportOptions.IncludeDeliveryPersonsStatus = dto.ReportOptions.IncludeDeliveryPersonsStatus;
            pos.ReportOptions.UseDeliveryNoteData = dto.ReportOptions.UseDeliveryNoteData;

            pos.ShowLastSaleInLoginView = dto.ShowLastSaleInLoginView;
            pos.ShowLastSaleInSelectLocationView = dto.ShowLastSaleInSelectLocationView;
            // The warehouse is optional and is cleared when the DTO carries none.
            pos.Warehouse = dto.Warehouse is not null ? warehouseRepository.FindById(dto.Warehouse.Id) : null;
            pos.CashdrawerPrinter = dto.CashdrawerPrinterName;
            pos.CouponPrinter = dto.CouponPrinterName;
            // Unlike the warehouse, a group is always looked up, so the DTO must carry one.
            pos.Group = this.posGroupRepository.FindById(dto.Group.Id);
            pos.CardProcessor.Enabled = dto.UseCardProcessor;
            // A settings file is only linked when the card processor is enabled and the DTO names
            // a file with a positive id; otherwise any earlier link is cleared.
            pos.CardProcessor.SettingsFile = dto.UseCardProcessor && dto.CardProcessorSettingsFile.Id > 0
                                                    ? this.settingsFileRepository.FindById(dto.CardProcessorSettingsFile.Id)
                                                    : null;
            // Only a POS of type PosType.POS gets a default location; other types store null.
            DefaultLocation defaultLocation = dto.Type == PosType.POS ? this.defaultLocationMapper.Map(dto.DefaultLocation) : null;
            pos.DefaultLocation = defaultLocation;
            // Without a default location the DTO's choice is ignored and
            // LoadOpenedOrCreateNewTicket is stored.
            pos.OnSelectLocationAction = defaultLocation is null ? OnSelectLocationAction.LoadOpenedOrCreateNewTicket : dto.OnSelectLocationAction;
            pos.CashControl.Enabled = dto.UseCashControl;
            // Blind opening is stored as true only when cash control is enabled as well, and the
            // cash-control settings file follows the same rule as the card processor one.
            pos.CashControl.UseBlindOpening = dto.UseCashControlBlindOpening && dto.UseCashControl;
            pos.CashControl.SettingsFile = dto.UseCashControl && dto.CashControlSettingsFile.Id > 0
                                                    ? this.settingsFileRepository.FindById(dto.CashControlSettingsFile.Id)
                                                    : null;
            pos.AutoCloseSession.Enabled = dto.EnableAutoCloseSession;
            pos.AutoCloseSession.Seconds = dto.SecondsToAutoCloseSession;
            // The fingerprint reader can only be enabled on a POS of type PosType.POS.
            pos.UseFingerprintReader = dto.Type == PosType.POS && dto.EnableFingerprintReader;
            pos.SearchMode = dto.SearchMode.ToEnum<SearchMode>();
            // The port settings are copied one by one onto the PortConfig object the POS already
            // has, rather than replacing that object.
            SerialPortConfigurationDTO portConfig = dto.ScaleConfiguration.PortConfig;
            pos.Scale.Enabled = dto.ScaleConfiguration.ScaleEnabled;
            pos.Scale.PortConfig.PortName = portConfig.PortName;
            pos.Scale.PortConfig.BaudRate = portConfig.BaudRate;
            pos.Scale.PortConfig.Parity = portConfig.Parity;
            pos.Scale.PortConfig.DataBits = portConfig.DataBits;
            pos.Scale.PortConfig.StopBits = portConfig.StopBits;
            pos.Scale.PortConfig.Handshake = portConfig.Handshake;
            pos.ShowLastSaleInLoginView = dto.ShowLastSaleInLoginView;
            pos.AllowPrintTicketGift = dto.AllowPrintTicketGift;
            
            pos.Master = repository.FindById(dto.Master.Id);
            // A POS with a master gets no default initial amount of its own: with Master.Id 5 and
            // DefaultInitialAmount 100, the stored value is 0.
            pos.DefaultInitialAmount = dto.Master.Id != 0 ? 0 : dto.DefaultInitialAmount;

            // Id 0 leaves the profile the POS already has untouched, so this path cannot clear it.
            if (dto.ActionDisplayProfile.Id > 0)
            {
                pos.ActionDisplayProfile = displayProfileRepository.FindById(dto.ActionDisplayProfile.Id);
            }
            // Synchronize runs last, after every other field has been copied, and receives both
            // the DTO and the entity.
            this.customerDisplayConfigurationService.Synchronize(dto, pos);

            return pos;
        }
    }
}

/*
 * Turns requests from the till, the web admin, the online menu and integration imports into
 * parameter objects for creating, converting and reopening invoices, refunds, delivery notes and
 * sales orders. Public methods resolve the till and user, and where required check that the till's
 * day is open or that its workplace allows web admin documents. They then pick a series from the
 * till's series provider and hand off to a private builder that wires in repository saves, cost
 * prices, loyalty, external info, TicketBAI and Verifactu delegates. Serial numbers travel as
 * functions, so no number is drawn until the returned params call them. Refund request DTOs are
 * sign-flipped in place before their payments are mapped.
 */
#nullable enable
using System;
using System.Text;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.TBAI;
using CALVILIO.POS.Server.Verifactu;
using PaymentDTO = CALVILIO.POS.Bus.Sales.Tickets.DTOs.PaymentDTO;
using CALVILIO.Common.System;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Server.Services.Impl;

public partial class CreateDocumentParamsFactory : ICreateDocumentParamsFactory
{
    private readonly IPosRepository posRepository;
    private readonly IUserRepository userRepository;
    /// <summary>
    /// Turns payment DTOs into the CollectAmount values a document collects on a given till.
    /// </summary>
    private readonly ICollectAmountFactory paymentsMapper;
    private readonly IInvoiceRepository invoiceRepository;
    private readonly ICostPriceProvider costPriceProvider;
    private readonly IDeliveryNoteRepository deliveryNoteRepository;
    private readonly ICustomerRepository customerRepository;
    /// <summary>
    /// Maps the buyer DTO to the domain buyer; both BuyerCustomerFor and GetCustomer end in this
    /// mapper.
    /// </summary>
    private readonly IMapper<BuyerCustomerDTO, BuyerCustomer> customerMapper;
    private readonly IMapper<AddressDTO, Common.Restaurant.Address> addressMapper;
    private readonly ILoyaltyService loyaltyService;
    /// <summary>
    /// SubmitCreation is handed to every creation builder below, and SubmitDeletion to the delivery
    /// note and sales order reopen paths.
    /// </summary>
    private readonly IDocumentExternalInfoService documentExternalInfoService;
    private readonly ITicketBAIDataFactory ticketBAIDataFactory;
    private readonly ISalesOrderRepository salesOrderRepository;
    private readonly ITicketRepository ticketRepository;
    private readonly IDeliveryNoteDraftRepository deliveryNoteDraftRepository;
    private readonly ICouponRepository couponRepository;
    /// <summary>
    /// Only TicketToReopenTo uses this, to place a newly created ticket at the requested location.
    /// </summary>
    private readonly IMapper<TicketLocationDTO, TicketLocation> locationMapper;
    private readonly ISalesOrderDraftRepository salesOrderDraftRepository;
    private readonly IPaymentMethodRepository paymentMethodRepository;
    private readonly IMapper<CustomerType, CustomerTypeInListDTO> customerTypeMapper;
    private readonly IWorkplaceRepository workplaceRepository;
    private readonly IVerifactuDataFactory verifactuDataFactory;
    private readonly ICancellationRepository cancellationRepository;

    /// <summary>
    /// Only stores its dependencies; no repository is queried until a factory method runs.
    /// </summary>
    public CreateDocumentParamsFactory(
        IPosRepository posRepository,
        IUserRepository userRepository,
        ICollectAmountFactory paymentsMapper,
        IInvoiceRepository invoiceRepository,
        ICostPriceProvider costPriceProvider,
        IDeliveryNoteRepository deliveryNoteRepository,
        ICustomerRepository customerRepository,
        IMapper<BuyerCustomerDTO, BuyerCustomer> customerMapper,
        IMapper<AddressDTO, Common.Restaurant.Address> addressMapper,
        ILoyaltyService loyaltyService,
        ITicketBAIDataFactory ticketBAIDataFactory,
        ISalesOrderRepository salesOrderRepository,
        ITicketRepository ticketRepository,
        IDeliveryNoteDraftRepository deliveryNoteDraftRepository,
        ICouponRepository couponRepository,
        IMapper<TicketLocationDTO, TicketLocation> locationMapper,
        ISalesOrderDraftRepository salesOrderDraftRepository,
        IPaymentMethodRepository paymentMethodRepository,
        IMapper<CustomerType, CustomerTypeInListDTO> customerTypeMapper,
        IWorkplaceRepository workplaceRepository,
        IDocumentExternalInfoService documentExternalInfoService,
        IVerifactuDataFactory verifactuDataFactory,
        ICancellationRepository cancellationRepository)
    {
        this.posRepository = posRepository;
        this.userRepository = userRepository;
        this.paymentsMapper = paymentsMapper;
        this.invoiceRepository = invoiceRepository;
        this.costPriceProvider = costPriceProvider;
        this.deliveryNoteRepository = deliveryNoteRepository;
        this.customerRepository = customerRepository;
        this.customerMapper = customerMapper;
        this.addressMapper = addressMapper;
        this.loyaltyService = loyaltyService;
        this.ticketBAIDataFactory = ticketBAIDataFactory;
        this.salesOrderRepository = salesOrderRepository;
        this.ticketRepository = ticketRepository;
        this.deliveryNoteDraftRepository = deliveryNoteDraftRepository;
        this.couponRepository = couponRepository;
        this.locationMapper = locationMapper;
        this.salesOrderDraftRepository = salesOrderDraftRepository;
        this.paymentMethodRepository = paymentMethodRepository;
        this.customerTypeMapper = customerTypeMapper;
        this.workplaceRepository = workplaceRepository;
        this.documentExternalInfoService = documentExternalInfoService;
        this.verifactuDataFactory = verifactuDataFactory;
        this.cancellationRepository = cancellationRepository;
    }

    /// <summary>
    /// Static so the payment settings of a method can be copied without an instance; typeMapper is
    /// not used in the body.
    /// </summary>
    public static PaymentDTO ToPaymentDTO(
        PaymentMethod method, 
        decimal paidAmount, 
        decimal tipAmount, 
        CardTransactionDTO cardTransaction, 
        string extraInformation, 
        IMapper<CustomerType, CustomerTypeInListDTO> typeMapper)
    {
        // The payment carries a copy of the method's flags next to the caller's amount, tip, card
        // data and extra text. The flags are value copies, so later changes to the method are not
        // seen by this DTO.
        return new PaymentDTO
        {
            AllowExtraInformation = method.AllowExtraInformation,
            AllowOverPaid = method.AllowOverPaid,
            Amount = paidAmount,
            CardTransaction = cardTransaction,
            ExtraInformation = extraInformation,
            GiveChange = method.GiveChange,
            IsCash = method.IsCash,
            MethodId = method.Id,
            MethodName = method.Name,
            RegisterTip = method.RegisterTip,
            TipAmount = tipAmount,
            UseCardProcessor = method.UseCardProcessor,
            IsRefundVoucher = method.IsRefundVoucher
        };
    }

    /// <summary>
    /// Till and online menu requests reopen an order with the same arguments; they differ only in
    /// DTO type.
    /// </summary>
    public ReopenSalesOrderParams ReopenSalesOrderParamsFromPos(ReopenSalesOrderParamsFromPosDTO @params, int originPosId, int userId)
    {
        // Only the target ticket and location are read from the DTO. The shared helper loads the
        // till with FindById, so no open-day check is made on this path.
        return ReopenSalesOrderParams(originPosId, userId, @params.TargetTicketId, @params.Location);
    }

    public ReopenSalesOrderParams ReopenSalesOrderParamsFromSmartMenu(ReopenSalesOrderParamsFromSmartMenuDTO @params, int originPosId, int userId)
    {
        return ReopenSalesOrderParams(originPosId, userId, @params.TargetTicketId, @params.Location);
    }

    public CreateDeliveryNoteFromSalesOrderParams DeliveryNoteParamsFromSalesOrdersFromPos(
        CreateDeliveryNoteFromSalesOrderParamsFromPosDTO @params
        , int originPosId, int userId)
    {
        // Loaded with FindById rather than OpenedPos, with the same open-day check made just
        // below.
        var pos = posRepository.FindById(originPosId);

        // Documents from a till belong to its open business day, so a till with its day closed
        // cannot create delivery notes.
        Check.Ensure(pos.IsDayOpened, "El tpv no tiene la jornada abierta");

        // The note takes the till's current business day, unlike the admin path, which takes the
        // day from the request.
        var businessDay = pos.GetBusinessDay();
        var user = userRepository.FindById(userId);

        // Till and admin paths meet here; only the series origin and the source of the business
        // day differ.
        return DeliveryNoteFromSalesOrders(@params.SalesOrderIds, @params.QuantityByProductLine,
            @params.InternalOrderServeMode, SerieOrigin.PointOfSale, pos, user, businessDay);
    }

    public CreateDeliveryNoteFromSalesOrderParams DeliveryNoteParamsFromSalesOrdersFromAdmin(
        CreateDeliveryNoteFromSalesOrderFromAdminParamsDTO @params, int userId)
    {
        // Web admin requests take the business day from the request rather than from the till, and
        // are allowed only if the till's workplace permits documents from the web admin.
        var pos = posRepository.FindById(@params.PosId);
        // The workplace is loaded again by id, and its flag decides; AdminPos makes the same
        // check.
        var workplace = workplaceRepository.FindById(pos.Workplace.Id);
        if (!workplace.CanCreateDocumentsInWebAdmin)
        {
            throw new ArgumentException(Localize.Text(Res.Msg.MSG_WORKPLACE_CANNOT_CREATE_DOCUMENTS_IN_WEB_ADMIN, workplace.Name));
        }

        // Used as sent, with no check against the till's open day, so admin notes can carry any
        // day the request gives.
        var businessDay = @params.BusinessDay;
        var user = userRepository.FindById(userId);

        return DeliveryNoteFromSalesOrders(@params.SalesOrderIds, @params.QuantityByProductLine,
            @params.InternalOrderServeMode, SerieOrigin.WebAdmin, pos, user, businessDay);
    }

    public CreateInvoiceParams InvoiceParamsFromSmartMenuOrder(InvoiceParamsFromSmartMenuOrderDTO @params, int originPosId, int userId)
    {
        // Online menu orders are already paid on their ticket, so the invoice collects nothing and
        // keeps the day and date of the order.
        var pos = posRepository.FindById(originPosId);
        var user = userRepository.FindById(userId);
        // The true argument selects the simplified invoice series, as IsBasic() does on other
        // paths, and the user's trainee flag also goes to the series choice. The till comes from
        // FindById rather than OpenedPos, so this works after the till's day has closed.
        var serie = pos.GetSerieProvider(SerieOrigin.PointOfSale).GetInvoiceSerie(true, user.IsTrainee);

        // An empty CollectAmount array registers no payments. The document date is set to the
        // order's creation date.
        return InvoiceParams(serie.DocumentType, serie.GenerateSerialNumber, @params.BusinessDay, pos, user, new CollectAmount[0])
            .ForceCreationDate(@params.CreationDate);
    }

    /// <summary>
    /// value is the id of the acting user, passed straight to the user lookup.
    /// </summary>
    public CreateInvoiceParams InvoiceParamsFromAdmin(InvoiceParamsFromAdminDTO @params, int value)
    {
        var pos = AdminPos(@params.PosId);
        var user = userRepository.FindById(value);
        // The request's invoice type picks the simplified or full series, taken from the web admin
        // series set rather than the till's.
        var serie = pos.GetSerieProvider(SerieOrigin.WebAdmin).GetInvoiceSerie(@params.InvoiceType.IsBasic(), user.IsTrainee);

        // The web admin has no till: nothing is printed and no cash drawer is opened.
        return InvoiceParams(serie.DocumentType, serie.GenerateSerialNumber, @params.BusinessDay, pos, user, paymentsMapper.Create(pos, @params.Payments))
            .ForceCreationDate(CreationDateOrNow(@params.CreationDate))
            .RelatesTo(RelatedInvoice(@params.RelatedInvoiceId))
            .SetBuyerCustomer(BuyerCustomerFor(@params.InvoiceType, @params.BuyerCustomer));
    }

    public CreateInvoiceParams InvoiceParamsFromPos(InvoiceParamsFromPosDTO @params, int originPosId, int userId)
    {
        // OpenedPos throws on a closed day before the user or series is looked up.
        var pos = OpenedPos(originPosId);
        var user = userRepository.FindById(userId);
        var serie = pos.GetSerieProvider(SerieOrigin.PointOfSale).GetInvoiceSerie(@params.InvoiceType.IsBasic(), user.IsTrainee);

        // No creation date is forced here, so the date is left to the params object, and the cash
        // drawer is always asked to open.
        return InvoiceParams(serie.DocumentType, serie.GenerateSerialNumber, pos.GetBusinessDay(), pos, user, paymentsMapper.Create(pos, @params.Payments))
            .RelatesTo(RelatedInvoice(@params.RelatedInvoiceId))
            .RequestPrint(@params.PrintTicket)
            .RequestPrintGift(@params.PrintGiftTicket)
            .RequestOpenCashDrawer(true)
            .SetBuyerCustomer(BuyerCustomerFor(@params.InvoiceType, @params.BuyerCustomer));
    }

    public CreateInvoiceParams InvoiceParamsFromTablePayment(PaymentDTO payment, int originPosId, int userId)
    {
        // A table payment closes the ticket with a printed simplified invoice for that one payment.
        var pos = OpenedPos(originPosId);
        var user = userRepository.FindById(userId);
        // Always the simplified invoice series.
        var serie = pos.GetSerieProvider(SerieOrigin.PointOfSale).GetInvoiceSerie(true, user.IsTrainee);

        // AsArray wraps the single payment so the same collect-amount factory as the multi-payment
        // paths can take it.
        return InvoiceParams(serie.DocumentType, serie.GenerateSerialNumber, pos.GetBusinessDay(), pos, user, paymentsMapper.Create(pos, payment.AsArray()))
            .RequestPrint(true);
    }

    public CreateInvoiceParams InvoiceParamsFromScanAndPay(InvoiceParamsFromSmartMenuDTO @params)
    {
        // Till, user and payment method come from the workplace's scan and pay settings, which
        // the caller has already required.
        var settings = workplaceRepository.Get().SmartMenuPaymentSettings.ScanAndPaySettings;
        // The configured till must have its day open, or OpenedPos throws.
        var pos = OpenedPos(settings.PosId);
        var user = userRepository.FindById(settings.UserId);
        var serie = pos.GetSerieProvider(SerieOrigin.PointOfSale).GetInvoiceSerie(true, user.IsTrainee);
        // The payment method id comes from the settings, while the amounts and card transaction
        // come from the request; no extra text is attached.
        var payment = ToPaymentDTO(paymentMethodRepository.FindById(settings.PaymentMethodId), @params.PaidAmount, @params.TipAmount,
            @params.GetCardTransaction(), string.Empty, customerTypeMapper);

        return InvoiceParams(serie.DocumentType, serie.GenerateSerialNumber, pos.GetBusinessDay(), pos, user, paymentsMapper.Create(pos, payment.AsArray()));
    }

    public CreateInvoiceParams InvoiceParamsFromIntegrationServices(InvoiceParamsFromIntegrationServicesDTO @params, int originPosId, int userId)
    {
        // Imported invoices keep the series, number, type, day and date they were issued with.
        var pos = posRepository.FindById(originPosId);
        var user = userRepository.FindById(userId);

        // ImportedSerialNumber fixes the series and number to the sent values instead of drawing
        // from a series. The buyer rule follows the sent document type.
        return InvoiceParams(@params.DocumentType, ImportedSerialNumber(@params.SerialNumber), @params.BusinessDay, pos, user, paymentsMapper.Create(pos, @params.Payments))
            .ForceCreationDate(@params.CreationDate)
            .RelatesTo(RelatedInvoice(@params.RelatedInvoiceId))
            .RequestPrint(@params.ShouldPrint)
            .SetBuyerCustomer(BuyerCustomerFor(@params.DocumentType, @params.Customer));
    }

    public CreateInvoiceParams InvoiceParamsFromIntegrationServicesTicket(InvoiceParamsFromIntegrationServicesTicketDTO @params, int originPosId, int userId)
    {
        // Unlike the other integration path, this one needs an open day and draws a fresh
        // simplified-series number; the DTO supplies only the payment method, amounts and extra
        // text.
        var pos = OpenedPos(originPosId);
        var user = userRepository.FindById(userId);
        var serie = pos.GetSerieProvider(SerieOrigin.PointOfSale).GetInvoiceSerie(true, user.IsTrainee);
        // No card data comes with this request, so an empty CardTransactionDTO is passed.
        var payment = ToPaymentDTO(paymentMethodRepository.FindById(@params.PaymentMethodId), @params.PaidAmount, @params.TipAmount,
            new CardTransactionDTO(), @params.ExtraInformation, customerTypeMapper);

        return InvoiceParams(serie.DocumentType, serie.GenerateSerialNumber, pos.GetBusinessDay(), pos, user, paymentsMapper.Create(pos, payment.AsArray()));
    }

    public CreateRefundParams RefundParamsFromPos(InvoiceParamsFromPosDTO @params, int originPosId, int userId, RefundSource refundSoruce)
    {
        // The till sends the refunded amounts as positive values.
        InvertPayments(@params.Payments);
        // The payments are already negated at this point, so if OpenedPos throws, the caller's DTO
        // is left with flipped signs.
        var pos = OpenedPos(originPosId);
        var user = userRepository.FindById(userId);
        // GetRefundSerie picks the refund series, simplified or full from the invoice type.
        var serie = pos.GetSerieProvider(SerieOrigin.PointOfSale).GetRefundSerie(@params.InvoiceType.IsBasic(), user.IsTrainee);

        // The raw payment DTOs are passed, and RefundParams maps them itself. No cash drawer
        // request is made on this path.
        return RefundParams(serie.DocumentType, serie.GenerateSerialNumber, SerieOrigin.PointOfSale, pos.GetBusinessDay(), pos, user, @params.Payments)
            .RelatesTo(RelatedInvoice(@params.RelatedInvoiceId))
            .RequestPrint(@params.PrintTicket)
            .SetRefundSource(refundSoruce)
            .SetBuyerCustomer(BuyerCustomerFor(@params.InvoiceType, @params.BuyerCustomer));
    }

    public CreateRefundParams RefundParamsFromAdmin(InvoiceParamsFromAdminDTO @params, int userId)
    {
        InvertPayments(@params.Payments);
        // The payments are negated before AdminPos runs, so a workplace rejection still leaves the
        // DTO's payments flipped.
        var pos = AdminPos(@params.PosId);
        var user = userRepository.FindById(userId);
        var serie = pos.GetSerieProvider(SerieOrigin.WebAdmin).GetRefundSerie(@params.InvoiceType.IsBasic(), user.IsTrainee);

        // The web admin origin picks both the refund's series and, through RefundParams, the
        // delivery note series. The drawer is explicitly not opened.
        return RefundParams(serie.DocumentType, serie.GenerateSerialNumber, SerieOrigin.WebAdmin, @params.BusinessDay, pos, user, @params.Payments)
            .ForceCreationDate(CreationDateOrNow(@params.CreationDate))
            .RelatesTo(RelatedInvoice(@params.RelatedInvoiceId))
            .RequestOpenCashDrawer(false)
            .SetBuyerCustomer(BuyerCustomerFor(@params.InvoiceType, @params.BuyerCustomer));
    }

    public CreateRefundParams RefundParamsFromIntegrationServices(InvoiceParamsFromIntegrationServicesDTO @params, int originPosId, int userId)
    {
        // Payments are not inverted on this path, so imported refunds keep the signs they arrive
        // with. No open-day check is made.
        var pos = posRepository.FindById(originPosId);
        var user = userRepository.FindById(userId);
        // Imports send no buyer for refunds: the refunded invoice's one is kept.
        var relatedInvoice = RelatedInvoice(@params.RelatedInvoiceId);

        // The delivery note series comes from the till's point-of-sale origin, while the refund
        // itself keeps its imported number.
        return RefundParams(@params.DocumentType, ImportedSerialNumber(@params.SerialNumber), SerieOrigin.PointOfSale, @params.BusinessDay, pos, user, @params.Payments)
            .ForceCreationDate(@params.CreationDate)
            .RelatesTo(relatedInvoice)
            .RequestPrint(@params.ShouldPrint)
            .RequestOpenCashDrawer(false)
            .SetBuyerCustomer(relatedInvoice?.Customer);
    }

    public CreateDeliveryNoteParams DeliveryNoteParamsFromPos(DeliveryNoteParamsFromPosDTO @params, int originPosId, int userId)
    {
        // Runs first so that the negated amounts are what paymentsMapper and the prepay argument
        // receive below.
        InvertIfNeeded(@params);
        var pos = OpenedPos(originPosId);
        var user = userRepository.FindById(userId);
        // A note reopened as a draft keeps the serial number it had.
        var serialNumber = DraftSerialNumberOr(@params.DraftSerialNumber, pos.GetSerieProvider(SerieOrigin.PointOfSale).GetDeliveryNoteSerie(user.IsTrainee));

        // Each related sales order in the request is loaded by id with GetById, and the delivery
        // address is mapped from its DTO.
        return DeliveryNoteParams(serialNumber, pos, user, pos.GetBusinessDay(), paymentsMapper.Create(pos, @params.Payments), @params.PrepayAmount, addressMapper.Map(@params.DeliveryAddress))
            .SetNotes(@params.Reason)
            .RequestPrint(@params.ShouldPrint)
            .SetCustomerDocumentNumber(@params.CustomerDocumentNumber)
            .RelatesTo(@params.RelatedSalesOrders.Select(x => salesOrderRepository.GetById(x.Id)).ToArray());
    }

    public CreateDeliveryNoteParams DeliveryNoteParamsFromIntegrationServices(DeliveryNoteParamsFromIntegrationServicesDTO @params, int originPosId, int userId)
    {
        // No open-day check: imported notes keep the business day they were sent with.
        var pos = posRepository.FindById(originPosId);
        var user = userRepository.FindById(userId);

        // Imported notes collect nothing and carry no prepayment. The related note is optional,
        // and null is passed when no id is sent.
        return DeliveryNoteParams(ImportedSerialNumber(@params.SerialNumber), pos, user, @params.BusinessDay, new CollectAmount[0], decimal.Zero, addressMapper.Map(@params.DeliveryAddress))
            .ForceCreationDate(@params.CreationDate)
            .SetNotes(@params.Reason)
            .InvoiceCanBeEmitted(@params.InvoiceCanBeEmitted)
            .RelatesTo(@params.RelatedNoteId.HasValue ? deliveryNoteRepository.FindById(@params.RelatedNoteId.Value) : null)
            .RequestPrint(@params.ShouldPrint)
            .SetCustomerDocumentNumber(@params.CustomerDocumentNumber);
    }

    public CreateDeliveryNoteParams DeliveryNoteParamsFromIntegrationServicesTicket(DeliveryNoteParamsFromIntegrationServicesTicketDTO @params, int originPosId, int userId)
    {
        // Needs an open day and draws a fresh delivery note number, unlike the other integration
        // path. Creation date, notes and flags come from the request.
        var pos = OpenedPos(originPosId);
        var user = userRepository.FindById(userId);
        var serie = pos.GetSerieProvider(SerieOrigin.PointOfSale).GetDeliveryNoteSerie(user.IsTrainee);

        return DeliveryNoteParams(serie.GenerateSerialNumber, pos, user, pos.GetBusinessDay(), new CollectAmount[0], decimal.Zero, addressMapper.Map(@params.DeliveryAddress))
            .ForceCreationDate(@params.CreationDate)
            .SetNotes(@params.Notes)
            .InvoiceCanBeEmitted(@params.InvoiceCanBeEmitted)
            .RequestPrint(@params.ShouldPrint)
            .SetCustomerDocumentNumber(@params.CustomerDocumentNumber);
    }

    public CreateDeliveryNoteParams DeliveryNoteCancelParamsFromPos(bool shouldPrint, int originPosId, int userId)
    {
        var pos = OpenedPos(originPosId);
        var user = userRepository.FindById(userId);
        var serie = pos.GetSerieProvider(SerieOrigin.PointOfSale).GetDeliveryNoteSerie(user.IsTrainee);

        // A cancellation note collects nothing.
        return DeliveryNoteParams(serie.GenerateSerialNumber, pos, user, pos.GetBusinessDay(), new CollectAmount[0], decimal.Zero, new Common.Restaurant.Address())
            .RequestPrint(shouldPrint);
    }

    public CreateDeliveryNoteParams DeliveryNoteCancelParamsFromAdmin(DateTime businessDay, int originPosId, int userId)
    {
        // AdminPos enforces the workplace's web admin permission, and the business day is whatever
        // the caller passes.
        var pos = AdminPos(originPosId);
        var user = userRepository.FindById(userId);
        var serie = pos.GetSerieProvider(SerieOrigin.WebAdmin).GetDeliveryNoteSerie(user.IsTrainee);

        // Empty address and no payments; unlike the till version, nothing is requested to print.
        return DeliveryNoteParams(serie.GenerateSerialNumber, pos, user, businessDay, new CollectAmount[0], decimal.Zero, new Common.Restaurant.Address());
    }

    public CreateSalesOrderParams SalesOrderParamsFromPos(SalesOrderParamsFromPosDTO @params, int originPosId, int userId)
    {
        // Refund amounts are negated before the payments are mapped, the same as for delivery
        // notes from the till.
        InvertIfNeeded(@params);
        var pos = OpenedPos(originPosId);
        var user = userRepository.FindById(userId);
        // A reopened draft keeps its serial number; otherwise the function draws from the sales
        // order series.
        var serialNumber = DraftSerialNumberOr(@params.DraftSerialNumber, pos.GetSerieProvider(SerieOrigin.PointOfSale).GetSalesOrderSerie(user.IsTrainee));

        return SalesOrderParams(serialNumber, pos.GetBusinessDay(), pos, user, paymentsMapper.Create(pos, @params.Payments), @params.PrepayAmount,
                addressMapper.Map(@params.DeliveryAddress), SalesOrderType.Standard)
            .SetNotes(@params.Notes)
            .SetDeliveryDate(@params.DeliveryDate)
            .SetScheduled(@params.SchedulePreparation)
            .RequestPrint(@params.ShouldPrint)
            .SetCustomerDocumentNumber(@params.CustomerDocumentNumber);
    }

    public CreateSalesOrderParams SalesOrderParamsFromInternalPurchase(SalesOrderParamsPurchaseOrderDTO @params, InternalSupplier internalSupplier, InternalCustomer internalCustomer, DateTime businessDay)
    {
        // The supplier's till and user issue the order, delivered to the internal customer's address.
        var pos = internalSupplier.Pos;
        var user = internalSupplier.User;
        // No open-day check is made on the supplier's till, and the business day is the one given
        // by the caller.
        var serie = pos.GetSerieProvider(SerieOrigin.PointOfSale).GetSalesOrderSerie(user.IsTrainee);

        // Internal purchases collect nothing. The customer's stored address is passed as is, not
        // mapped from a DTO.
        return SalesOrderParams(serie.GenerateSerialNumber, businessDay, pos, user, new CollectAmount[0], decimal.Zero,
                internalCustomer.Customer.Address, SalesOrderType.Standard)
            .SetNotes(@params.Notes)
            .SetDeliveryDate(@params.DeliveryDate)
            .SetCustomerDocumentNumber(@params.CustomerDocumentNumber);
    }

    public CreateSalesOrderParams SalesOrderParamsFromTakeOut(SalesOrderParamsFromTakeOutDTO @params, int originPosId, int userId)
    {
        var pos = OpenedPos(originPosId);
        var user = userRepository.FindById(userId);
        var serialNumber = DraftSerialNumberOr(@params.DraftSerialNumber, pos.GetSerieProvider(SerieOrigin.PointOfSale).GetSalesOrderSerie(user.IsTrainee));

        // Take-out orders register no payment here. A preferred method id of zero or below means
        // none and passes null.
        return SalesOrderParams(serialNumber, pos.GetBusinessDay(), pos, user, new CollectAmount[0], decimal.Zero,
                addressMapper.Map(@params.DeliveryAddress), @params.Type)
            .SetNotes(@params.Notes)
            .SetDeliveryDate(@params.DeliveryDate)
            .PreferPaymentMethod(@params.PreferredPaymentMethod.Id > 0 ? paymentMethodRepository.FindById(@params.PreferredPaymentMethod.Id) : null);
    }

    public CreateSalesOrderParams SalesOrderParamsFromSmartMenu(SalesOrderParamsFromSmartMenuDTO @params)
    {
        // Till and user come from the online menu settings of the order type; what was paid
        // online is the order's prepayment.
        var settings = workplaceRepository.Get().GetSmartMenuOrderSettings(@params.Type);
        // GetValueOrThrow fails the request when the order type has no settings. After it returns,
        // settings.Value is present, so the user lookup below cannot hit empty settings.
        var pos = OpenedPos(settings.GetValueOrThrow("No hay configuración de SmartMenu para el tipo de pedido").PosId);
        var user = userRepository.FindById(settings.Value.UserId);
        var serie = pos.GetSerieProvider(SerieOrigin.PointOfSale).GetSalesOrderSerie(user.IsTrainee);

        // PaidAmount serves both as the payment built in GetPayments and as the prepay amount of
        // the order.
        return SalesOrderParams(serie.GenerateSerialNumber, pos.GetBusinessDay(), pos, user, paymentsMapper.Create(pos, GetPayments(settings, @params)),
                @params.PaidAmount, addressMapper.Map(@params.DeliveryAddress), @params.Type)
            .SetNotes(@params.Notes)
            .SetDeliveryDate(@params.DeliveryDate);
    }

    public CreateSalesOrderParams SalesOrderParamsFromIntegrationServices(SalesOrderParamsFromIntegrationServicesDTO @params, int originPosId, int userId)
    {
        var pos = posRepository.FindById(originPosId);
        var user = userRepository.FindById(userId);

        // Imported orders keep their number, day, creation date, prepayment and type as sent.
        return SalesOrderParams(ImportedSerialNumber(@params.SerialNumber), @params.BusinessDay, pos, user, paymentsMapper.Create(pos, @params.Payments),
                @params.PrepayAmount, addressMapper.Map(@params.DeliveryAddress), @params.Type)
            .ForceCreationDate(@params.CreationDate)
            .SetNotes(@params.Notes)
            .SetDeliveryDate(@params.DeliveryDate)
            .SetScheduled(@params.SchedulePreparation)
            .RequestPrint(@params.ShouldPrint)
            .SetCustomerDocumentNumber(@params.CustomerDocumentNumber);
    }

    public ConvertToStandardParams ConvertToStandardParamsFromPos(ConvertToStandardInvoiceParamsFromPosDTO @params, int originPosId, int userId)
    {
        // The open-day check applies, and the buyer must end up with a Cif or GetCustomer throws.
        var pos = OpenedPos(originPosId);
        return ConvertToStandardParams(SerieOrigin.PointOfSale, pos, userRepository.FindById(userId), pos.GetBusinessDay(), GetCustomer(@params.Customer));
    }

    public ConvertToStandardParams ConvertToStandardParamsFromAdmin(ConvertToStandardInvoiceParamsFromAdminDTO @params, int userId)
    {
        // Printing is explicitly turned off for the admin, and the buyer goes through the same Cif
        // rule.
        return ConvertToStandardParams(SerieOrigin.WebAdmin, AdminPos(@params.PosId), userRepository.FindById(userId), @params.BusinessDay, GetCustomer(@params.Customer))
            .RequestPrint(false);
    }

    public ConvertToStandardParams ConvertToStandardParamsFromSmartmenu(Invoice invoice, BuyerCustomer customer)
    {
        // Requested online, possibly after the invoice's till closed its day; then the documents
        // belong to the invoice's own business day.
        var pos = invoice.Pos;
        // Example: for an invoice whose till has closed its day, IsDayOpened is false, so the
        // invoice's BusinessDay is used. If that till has since opened a day, its current day is
        // used instead.
        var businessDay = pos.IsDayOpened ? pos.GetBusinessDay() : invoice.BusinessDay;
        // The invoice's own user issues the new documents. The buyer arrives already mapped, so
        // GetCustomer's Cif check is not run here.
        return ConvertToStandardParams(SerieOrigin.PointOfSale, pos, invoice.User, businessDay, customer);
    }

    public ReopenDeliveryNoteParams ReopenDeliveryNoteParamsFromPos(ReopenDeliveryNoteParamsFromPosDTO @params, int originPosId, int userId)
    {
        // No open-day check, so these params can be built while the till's day is closed.
        var pos = posRepository.FindById(originPosId);
        var user = userRepository.FindById(userId);

        // The first argument is a factory, so the target ticket is not loaded or created until the
        // params invoke it. The rest are operations handed to the reopen: delete ticket, save note
        // draft, delete note, find coupons by line and submit deletion.
        return new ReopenDeliveryNoteParams(
            () => TicketToReopenTo(@params.TargetTicketId, @params.Location, pos, user),
            ticketRepository.Delete,
            deliveryNoteDraftRepository.Save,
            deliveryNoteRepository.Delete,
            couponRepository.GetAllCreatedByLineId,
            documentExternalInfoService.SubmitDeletion);
    }

    public ReopenInvoiceParams ReopenInvoiceParamsFromPos(ReopenInvoiceParamsFromPosDTO @params, int originPosId, int userId)
    {
        var pos = OpenedPos(originPosId);
        var user = userRepository.FindById(userId);

        // The reopen saves its refund with invoiceRepository.Add and gets the same loyalty,
        // external info, cost price, TicketBAI and Verifactu collaborators as invoice creation.
        // The target ticket is again created lazily.
        return new ReopenInvoiceParams(SerieOrigin.PointOfSale, pos, user, pos.GetBusinessDay())
            .SaveRefundUsing(invoiceRepository.Add)
            .SubmitLoyaltyInfoUsing(loyaltyService.Submit)
            .SubmitToDocumenExternalInfoServiceUsing(documentExternalInfoService.SubmitCreation)
            .CalculateCostPricesWith(costPriceProvider)
            .CreateNewTicketUsing(() => TicketToReopenTo(@params.TargetTicketId, @params.Location, pos, user))
            .CreateTicketBaiDataUsing(ticketBAIDataFactory.Create)
            .CreateVerifactuDataUsing(verifactuDataFactory.Create);
    }

    private ReopenSalesOrderParams ReopenSalesOrderParams(int originPosId, int userId, int? targetTicketId, TicketLocationDTO location)
    {
        // No open-day check is made here, for either the till or the online menu caller.
        var pos = posRepository.FindById(originPosId);
        var user = userRepository.FindById(userId);

        // Same lazy ticket factory as for delivery notes, with the sales order draft and sales
        // order repositories in place of the note ones and no coupon lookup.
        return new ReopenSalesOrderParams(
            () => TicketToReopenTo(targetTicketId, location, pos, user),
            ticketRepository.Delete,
            salesOrderDraftRepository.Save,
            salesOrderRepository.Delete,
            documentExternalInfoService.SubmitDeletion);
    }

    private CreateDeliveryNoteFromSalesOrderParams DeliveryNoteFromSalesOrders(int[] salesOrderIds, QuantityLineDTO[] quantityByProductLine,
        InternalOrderServeMode serveMode, SerieOrigin serieOrigin, PosBase pos, User user, DateTime businessDay)
    {
        // GetById runs once per id in order, and the array keeps that order. First below reads the
        // customer of the first id and throws InvalidOperationException when no ids are sent.
        var salesOrders = salesOrderIds.Select(salesOrderRepository.GetById).ToArray();
        // Each delivered quantity keeps its order id and ticket line id, and a line with no lot
        // gets SoldLot.Null.
        var deliveredQuantities = quantityByProductLine
            .Select(x => new SaleOrderDeliveredQuantity(x.OrderId, x.TicketLineId, x.Quantity, GetLot(x)))
            .ToArray();
        // The note is priced with the price list of the orders' customer, if it has one.
        var customerPriceList = salesOrders.First().Customer.ToMaybe()
            .Convert(x => customerRepository.FindById(x.Id)?.PriceList)
            .GetValueOr((PriceList)null);

        // The params receive save operations for the received note, the pending ticket, the
        // pending sales order and the cancellation of pending orders, plus the cost price
        // provider.
        return new CreateDeliveryNoteFromSalesOrderParams(serieOrigin, pos, user, businessDay, customerPriceList, salesOrders, deliveredQuantities, serveMode)
            .SaveReceivedDeliveryNoteUsing(deliveryNoteRepository.Add)
            .SavePendingTicketUsing(ticketRepository.Save)
            .SavePendingSaleOrderUsing(salesOrderRepository.Add)
            .SaveCancelledPendingSalesOrderUsing(cancellationRepository.Add)
            .CalculateCostPricesWith(costPriceProvider)
            .SubmitDeliveryNoteToDocumenExternalInfoServiceUsing(documentExternalInfoService.SubmitCreation);
    }

    /// <summary>
    /// The reopened document goes into the given open ticket, or into a new one at the location.
    /// </summary>
    private Ticket TicketToReopenTo(int? targetTicketId, TicketLocationDTO location, PosBase pos, User user)
    {
        // With a target id, that ticket is fetched for modification on this till; otherwise a new
        // ticket is created at the mapped location for the user and till.
        return targetTicketId.HasValue
            ? ticketRepository.GetForModification(targetTicketId.Value, pos.Id)
            : ticketRepository.CreateNewTicket(locationMapper.Map(location), user, pos);
    }

    private PosBase OpenedPos(int posId)
    {
        var pos = posRepository.FindById(posId);
        // On a closed day this throws, so no document params are built for that till.
        Check.Ensure(pos.IsDayOpened, "El tpv no tiene la jornada abierta");
        return pos;
    }

    /// <summary>
    /// Same rule as DeliveryNoteParamsFromSalesOrdersFromAdmin: the till's workplace must allow
    /// documents from the web admin.
    /// </summary>
    private PosBase AdminPos(int posId)
    {
        var pos = posRepository.FindById(posId);
        var workplace = workplaceRepository.FindById(pos.Workplace.Id);
        if (!workplace.CanCreateDocumentsInWebAdmin)
        {
            // The message names the workplace that refused.
            throw new ArgumentException(Localize.Text(Res.Msg.MSG_WORKPLACE_CANNOT_CREATE_DOCUMENTS_IN_WEB_ADMIN, workplace.Name));
        }
        return pos;
    }

    /// <summary>
    /// DateTime.MinValue is the default of an unset DateTime and is read as no date sent. Example:
    /// MinValue becomes the current time truncated to seconds, while any other value passes through
    /// unchanged.
    /// </summary>
    private static DateTime CreationDateOrNow(DateTime creationDate) =>
        creationDate == DateTime.MinValue ? SystemTime.NowTruncToSeconds() : creationDate;

    /// <summary>
    /// No id gives null without a repository call. RefundParamsFromIntegrationServices relies on
    /// that null when reading the customer with ?.
    /// </summary>
    private Invoice RelatedInvoice(int? relatedInvoiceId) =>
        relatedInvoiceId.HasValue ? invoiceRepository.FindById(relatedInvoiceId.Value) : null;

    /// <summary>
    /// Standard documents need a buyer with a Cif (see GetCustomer); other documents take the buyer
    /// only when one is sent (invoices of delivery notes require it), an id of 0 meaning none.
    /// </summary>
    private Maybe<BuyerCustomer> BuyerCustomerFor(DocumentType type, BuyerCustomerDTO customer) =>
        type.IsStandard() ? GetCustomer(customer)
        : customer is null || customer.Id == 0 ? Maybe<BuyerCustomer>.Empty : customerMapper.Map(customer);

    /// <summary>
    /// The DTO is captured and read only when the function is invoked. Each call builds a new
    /// SerialNumber from the DTO's current series name and number, with nothing drawn from a
    /// series.
    /// </summary>
    private static Func<SerialNumber> ImportedSerialNumber(SerialNumberDTO serialNumber) =>
        () => new SerialNumber(serialNumber.SerieName, serialNumber.Number);

    /// <summary>
    /// A null or empty series name means no draft number, so the series' generator is returned
    /// uncalled. A draft with a series name gives a function fixed to its series and number.
    /// </summary>
    private static Func<SerialNumber> DraftSerialNumberOr(SerialNumberDTO draftSerialNumber, Serie serie) =>
        string.IsNullOrEmpty(draftSerialNumber.SerieName) ? serie.GenerateSerialNumber : ImportedSerialNumber(draftSerialNumber);

    /// <summary>
    /// Every invoice path ends here. Payments are always registered and the invoice is saved with
    /// invoiceRepository.Add, and the serial number function is stored, not called.
    /// </summary>
    private CreateInvoiceParams InvoiceParams(DocumentType type, Func<SerialNumber> getNextSerialNumber, DateTime businessDay, PosBase pos, User user, IEnumerable<CollectAmount> payments)
    {
        return new CreateInvoiceParams(type, getNextSerialNumber, businessDay, pos, user, payments)
            .RequestRegisterPayments(true)
            .SaveUsing(invoiceRepository.Add)
            .CalculateCostPricesWith(costPriceProvider)
            .SubmitLoyaltyInfoUsing(loyaltyService.Submit)
            .SubmitToDocumenExternalInfoServiceUsing(documentExternalInfoService.SubmitCreation)
            .CreateTicketBAIDataUsing(ticketBAIDataFactory.Create)
            .CreateVerifactuDataUsing(verifactuDataFactory.Create);
    }

    /// <summary>
    /// Refunds of delivery-note invoices create their delivery notes in the series of the same origin.
    /// </summary>
    private CreateRefundParams RefundParams(DocumentType type, Func<SerialNumber> getNextSerialNumber, SerieOrigin serieOrigin, DateTime businessDay, PosBase pos, User user, PaymentDTO[] payments)
    {
        // Payments are mapped here rather than by the callers, so they must already have their
        // final signs. Delivery notes made by the refund take the series of the given origin and
        // the user's trainee flag.
        return new CreateRefundParams(type, getNextSerialNumber, pos, user, businessDay, paymentsMapper.Create(pos, payments))
            .CreateDeliveryNotesWith(pos.GetSerieProvider(serieOrigin).GetDeliveryNoteSerie(user.IsTrainee), deliveryNoteRepository.Add)
            .SaveUsing(invoiceRepository.Add)
            .CalculateCostPricesWith(costPriceProvider)
            .SubmitLoyaltyInfoUsing(loyaltyService.Submit)
            .SubmitToDocumenExternalInfoServiceUsing(documentExternalInfoService.SubmitCreation)
            .SubmitDeliveryNotesToDocumentExternalInfoServiceUsing(documentExternalInfoService.SubmitCreation)
            .CreateTicketBAIDataUsing(ticketBAIDataFactory.Create)
            .CreateVerifactuDataUsing(verifactuDataFactory.Create);
    }

    private CreateDeliveryNoteParams DeliveryNoteParams(Func<SerialNumber> getNextSerialNumber, PosBase pos, User user, DateTime businessDay,
        IEnumerable<CollectAmount> payments, decimal prepayAmount, Common.Restaurant.Address deliveryAddress)
    {
        // Delivery notes get saving, cost prices and external info submission, but no loyalty,
        // TicketBAI or Verifactu delegates.
        return new CreateDeliveryNoteParams(getNextSerialNumber, pos, user, businessDay, payments, prepayAmount, deliveryAddress)
            .SaveUsing(deliveryNoteRepository.Add)
            .CalculateCostPricesWith(costPriceProvider)
            .SubmitToDocumenExternalInfoServiceUsing(documentExternalInfoService.SubmitCreation);
    }

    private CreateSalesOrderParams SalesOrderParams(Func<SerialNumber> getNextSerialNumber, DateTime businessDay, PosBase pos, User user,
        IEnumerable<CollectAmount> payments, decimal prepayAmount, Common.Restaurant.Address deliveryAddress, SalesOrderType type)
    {
        // Sales orders only get saving and external info submission; no cost price provider is
        // attached.
        return new CreateSalesOrderParams(getNextSerialNumber, businessDay, pos, user, payments, prepayAmount, deliveryAddress, type)
            .SaveUsing(salesOrderRepository.Add)
            .SubmitToDocumenExternalInfoServiceUsing(documentExternalInfoService.SubmitCreation);
    }

    private ConvertToStandardParams ConvertToStandardParams(SerieOrigin serieOrigin, PosBase pos, User user, DateTime businessDay, BuyerCustomer customer)
    {
        // The whole series provider of the origin is passed rather than one series, and both
        // invoice and delivery note saves are wired.
        return new ConvertToStandardParams(pos.GetSerieProvider(serieOrigin), pos, user, businessDay, customer)
            .SaveInvoiceUsing(invoiceRepository.Add)
            .SaveDeliveryNoteUsing(deliveryNoteRepository.Add)
            .SubmitLoyaltyInfoUsing(loyaltyService.Submit)
            .SubmitToDocumentExternalInfoServiceUsing(documentExternalInfoService.SubmitCreation)
            .SubmitDeliveryNotesToDocumentExternalInfoServiceUsing(documentExternalInfoService.SubmitCreation)
            .CreateTicketBAIDataUsing(ticketBAIDataFactory.Create)
            .CreateVerifactuDataUsing(verifactuDataFactory.Create)
            .CalculateCostPricesWith(costPriceProvider);
    }

    private SoldLot GetLot(QuantityLineDTO quantityLine)
    {
        // A quantity line with no lot gets SoldLot.Null rather than null.
        return quantityLine.SoldLotByProduct == null 
            ? SoldLot.Null 
            : new SoldLot(quantityLine.SoldLotByProduct.LotId, quantityLine.SoldLotByProduct.LotNumber);
    }

    private PaymentDTO[] GetPayments(Maybe<SmartMenuOrderSettings> settings, SalesOrderParamsFromSmartMenuDTO @params)
    {
        // With no paid amount and no tip there is nothing to collect, so no payment is built and
        // the settings are not consulted; a non-zero tip alone still needs a payment method.
        if (@params.PaidAmount == decimal.Zero && @params.TipAmount == decimal.Zero)
        {
            return new PaymentDTO[0];
        }

        var paymentMethod = settings
            .Convert(x => paymentMethodRepository.FindById(x.PaymentMethodId))
            .GetValueOr((PaymentMethod)null);
        // Missing settings and a payment method id that is not found both end here, so either one
        // fails the whole order instead of dropping the payment.
        if (paymentMethod is null)
        {
            // The message receives the settings' method id as a Maybe, which is empty when the
            // settings are missing.
            throw new DomainException(Localize.Text(Res.Msg.MSG_PAYMENT_METHOD_NOT_FOUND,
                settings.Convert(x => x.PaymentMethodId)));
        }

        // Example: PaidAmount 0 with TipAmount 2 passes the check above and produces one payment
        // of 0 with a tip of 2.
        return ToPaymentDTO(
                paymentMethod, 
                @params.PaidAmount, 
                @params.TipAmount, 
                @params.GetCardTransaction(),
                string.Empty, 
                customerTypeMapper
            )
            .AsArray();
    }

    private BuyerCustomer GetCustomer(BuyerCustomerDTO customer)
    {
        // A Cif sent by the caller is kept as is; only when it is null or empty is the stored
        // customer looked up to supply one.
        if (string.IsNullOrEmpty(customer.Cif))
        {
            var buyerCustomer = customerRepository.FindById(customer.Id);
            // The caller's DTO is changed in place with the stored Cif, so it is kept after this
            // call; without any Cif the document is rejected.
            if (string.IsNullOrEmpty(buyerCustomer.Cif))
            {
                throw new InvalidCustomerCifException(
                    Localize.Text(Res.Msg.MSG_INVALID_CUSTOMER_CIF_TO_CREATE_STANDARD_INVOICE));
            }
            customer.Cif = buyerCustomer.Cif;
        }
        
        // The DTO is mapped after any update, so a Cif found in the stored customer appears in the
        // buyer.
        return customerMapper.Map(customer);
    }

    private void InvertPayments(PaymentDTO[] payments)
    {
        // Both the amount and the tip change sign, so a payment of 10 with a tip of 2 becomes -10
        // and -2; calling this twice restores the original values.
        payments
            .Each(x => x.Amount *= decimal.MinusOne)
            .Each(x => x.TipAmount *= decimal.MinusOne);
    }

    /// <summary>
    /// Only refunds are negated, and the DTO is changed in place, so running this twice on one
    /// source flips the signs back.
    /// </summary>
    private void InvertIfNeeded(DeliveryNoteParamsFromPosDTO source)
    {
        if (source.IsRefund)
        {
            source.PrepayAmount *= decimal.MinusOne;
            // Unlike InvertPayments, tips keep their sign here, as only Amount is negated.
            source.Payments.Each(x => x.Amount *= decimal.MinusOne);
        }
    }

    /// <summary>
    /// Same sign rule as the delivery note overload: prepay and payment amounts are negated for
    /// refunds, tips are not.
    /// </summary>
    private void InvertIfNeeded(SalesOrderParamsFromPosDTO source)
    {
        // Example: a refund with PrepayAmount 5 and one payment of 20 with a tip of 1 leaves -5,
        // -20 and a tip of 1.
        if (source.IsRefund)
        {
            source.PrepayAmount *= decimal.MinusOne;
            source.Payments.Each(x => x.Amount *= decimal.MinusOne);
        }
    }
}

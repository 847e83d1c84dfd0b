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

namespace CALVILIO.POS.Server.Services.Impl;

public partial class CreateDocumentParamsFactory : ICreateDocumentParamsFactory
{
    private readonly IPosRepository posRepository;
    private readonly IUserRepository userRepository;
    private readonly ICollectAmountFactory paymentsMapper;
    private readonly IInvoiceRepository invoiceRepository;
    private readonly ICostPriceProvider costPriceProvider;
    private readonly IDeliveryNoteRepository deliveryNoteRepository;
    private readonly ICustomerRepository customerRepository;
    private readonly IMapper<BuyerCustomerDTO, BuyerCustomer> customerMapper;
    private readonly IMapper<AddressDTO, Common.Restaurant.Address> addressMapper;
    private readonly ILoyaltyService loyaltyService;
    private readonly IDocumentExternalInfoService documentExternalInfoService;
    private readonly ITicketBAIDataFactory ticketBAIDataFactory;
    private readonly ISalesOrderRepository salesOrderRepository;
    private readonly ITicketRepository ticketRepository;
    private readonly IDeliveryNoteDraftRepository deliveryNoteDraftRepository;
    private readonly ICouponRepository couponRepository;
    private readonly IMapper<TicketLocationDTO, TicketLocation> locationMapper;
    private readonly ISalesOrderDraftRepository salesOrderDraftRepository;
    private readonly IPaymentMethodRepository paymentMethodRepository;
    private readonly IMapper<CustomerType, CustomerTypeInListDTO> customerTypeMapper;
    private readonly IWorkplaceRepository workplaceRepository;
    private readonly IVerifactuDataFactory verifactuDataFactory;
    private readonly ICancellationRepository cancellationRepository;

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
        var pos = posRepository.FindById(originPosId);

        // Documents from a till belong to its open business day, so a till with its day closed
        // cannot create delivery notes.
        Check.Ensure(pos.IsDayOpened, "El tpv no tiene la jornada abierta");

        var businessDay = pos.GetBusinessDay();
        var user = userRepository.FindById(userId);

        return DeliveryNoteFromSalesOrders(@params.SalesOrderIds, @params.QuantityByProductLine,
            @params.InternalOrderServeMode, SerieOrigin.PointOfSale, pos, user, businessDay);
    }

    public CreateDeliveryNoteFromSalesOrderParams DeliveryNoteParamsFromSalesOrdersFromAdmin(
        CreateDeliveryNoteFromSalesOrderFromAdminParamsDTO @params, int userId)
    {
        // Web admin requests take the business day from the request rather than from the till, and
        // are allowed only if the till's workplace permits documents from the web admin.
        var pos = posRepository.FindById(@params.PosId);
        var workplace = workplaceRepository.FindById(pos.Workplace.Id);
        if (!workplace.CanCreateDocumentsInWebAdmin)
        {
            throw new ArgumentException(Localize.Text(Res.Msg.MSG_WORKPLACE_CANNOT_CREATE_DOCUMENTS_IN_WEB_ADMIN, workplace.Name));
        }

        var businessDay = @params.BusinessDay;
        var user = userRepository.FindById(userId);

        return DeliveryNoteFromSalesOrders(@params.SalesOrderIds, @params.QuantityByProductLine,
            @params.InternalOrderServeMode, SerieOrigin.WebAdmin, pos, user, businessDay);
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
            throw new DomainException(Localize.Text(Res.Msg.MSG_PAYMENT_METHOD_NOT_FOUND,
                settings.Convert(x => x.PaymentMethodId)));
        }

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
        if (source.IsRefund)
        {
            source.PrepayAmount *= decimal.MinusOne;
            source.Payments.Each(x => x.Amount *= decimal.MinusOne);
        }
    }
}

/*
 * Converts a domain ticket into a TicketDTO by combining the ticket's own values with results from
 * nested mappers (lines, location, customer, payments, offers, VAT) and from repository lookups.
 * Map is the only public entry point. It first resolves the service charge VAT and the sales order
 * draft, then builds the DTO in a single object initializer. Two private helpers supply the
 * default price list flag and the online reservation flag. The fields are set once in the
 * constructor and only read afterwards, so Map keeps no state between calls.
 */
using System.Linq;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Mappers.Impl;

///
/// Entity mapper implementation.
///
public class TicketToTicketDTOMapper : IMapper<Domain.Ordering.Ticket, TicketDTO> {
    /// <summary>
    /// Read only by IsDefaultSaleCenterPriceList, to fetch the default price list of the ticket
    /// location's sale center.
    /// </summary>
    private readonly ISaleCenterRepository saleCenterRepository;
    private readonly IMapper<Domain.Documents.DocumentPayment, DocumentPaymentDTO> documentMapper;
    private readonly IMapper<Domain.Offers.Offer, OfferInListDTO> offerMapper;
    /// <summary>
    /// Only whether a reservation exists for the ticket id is used; none of the reservation's
    /// contents reach the DTO.
    /// </summary>
    private readonly IOnlineReservationRepository reservationRepository;
    private readonly IMapper<Vat, VatDTO> vatMapper;
    /// <summary>
    /// Queried with the applied service charge's VatId before the DTO is built.
    /// </summary>
    private readonly IVatRepository vatRepository;
    /// <summary>
    /// Queried by ticket id; only the draft's Type is read, and only to derive HasPhoneOrder.
    /// </summary>
    private readonly ISalesOrderDraftRepository salesOrderDraftRepository;
    private readonly IMapper<Domain.Restaurant.BuyerCustomer, BuyerCustomerDTO> customerMapper;
    private readonly IMapper<Domain.Ordering.TicketLocation, TicketLocationDTO> locationMapper;
    private readonly IMapper<Domain.Ordering.TicketLine, TicketLineDTO> lineMapper;

    /// <summary>
    /// Only stores the ten dependencies; no repository or mapper is called until Map runs.
    /// </summary>
    public TicketToTicketDTOMapper(IMapper<Domain.Ordering.TicketLocation, TicketLocationDTO> locationMapper,
                                   IMapper<Domain.Ordering.TicketLine, TicketLineDTO> lineMapper,
                                   IMapper<Domain.Restaurant.BuyerCustomer, BuyerCustomerDTO> customerMapper,
                                   ISaleCenterRepository saleCenterRepository,
                                   IMapper<Domain.Documents.DocumentPayment, DocumentPaymentDTO> documentMapper,
                                   IMapper<Domain.Offers.Offer, OfferInListDTO> offerMapper, IOnlineReservationRepository reservationRepository, IMapper<Vat, VatDTO> vatMapper, IVatRepository vatRepository, ISalesOrderDraftRepository salesOrderDraftRepository) {
        this.saleCenterRepository = saleCenterRepository;
        this.documentMapper = documentMapper;
        this.offerMapper = offerMapper;
        this.reservationRepository = reservationRepository;
        this.vatMapper = vatMapper;
        this.vatRepository = vatRepository;
        this.salesOrderDraftRepository = salesOrderDraftRepository;
        this.customerMapper = customerMapper;
        this.lineMapper = lineMapper;
        this.locationMapper = locationMapper;
    }

    /// <summary>
    /// Lines are mapped lazily here and only materialized by the ToArray call in the initializer,
    /// so the line mapper runs once per line when the DTO is built.
    /// </summary>
    public TicketDTO Map(Domain.Ordering.Ticket source) {
        // Besides plain copies, the initializer below derives several values. ChargePercentage
        // scales the rate by 100, so a rate of 0.1 becomes 10. IsDefault queries the sale center
        // only when UsePriceList is FromSaleCenter, because && short-circuits. A null Customer
        // yields an empty BuyerCustomerDTO. AppliedDiscountMode is null when the discount equals
        // AppliedNamedDiscount.Null. HasPhoneOrder is true only when a draft exists and its type
        // is neither Standard nor Table.
        var ticketLines = source.Lines.Select(l => {
            return lineMapper.Map(l);
        });
        // A missing service charge VAT falls back to Vat.Null, so the VAT mapper always receives a
        // value and ChargeTax is never null.
        var serviceChargeVat = vatRepository.FindById(source.AppliedServiceCharge.VatId) ?? Vat.Null;
        // The draft may be null; HasPhoneOrder checks for that before reading its type.
        var salesOrderDraft = salesOrderDraftRepository.FindByTicketId(source.Id);
        // Every call hits the VAT, sales order draft, sale center and reservation repositories, so
        // mapping many tickets costs several lookups each.
        return new TicketDTO {
            CashDiscount = source.CashDiscount,
            DiscountPercentage = source.DiscountPercentage,
            DiscountPercentageInCash = source.DiscountPercentageInCash,
            Id = source.Id,
            GlobalId = source.GlobalId,
            IsEmpty = source.IsEmpty,
            Lines = ticketLines.ToArray(),
            Location = locationMapper.Map(source.Location),
            IsFrozen = source.IsFrozen,
            DiscountRate = source.DiscountRate,
            VatIncluded = source.TicketType == TicketType.VatIncluded,
            BusinessDay = source.BusinessDay,
            TableCompanions = source.TableCompanions,
            IsInUse = source.IsInUse,
            NetAmount = source.Amount.Net,
            ServiceChargeAmount = source.Amount.ServiceCharge.Net,
            AppliedServiceCharge = new AppliedServiceChargeDTO {
                ApplyTo = source.AppliedServiceCharge.ApplyTo,
                ChargePercentage = source.AppliedServiceCharge.Rate * 100,
                ChargeTax = vatMapper.Map(serviceChargeVat),
                IgnoreTicketDiscounts = source.AppliedServiceCharge.IgnoreTicketDiscounts
            },
            GrossAmount = source.Amount.Gross,
            SurchargeAmount = source.Amount.Surcharge,
            PriceList = new() {
                Id = source.PriceList.Id,
                Name = source.PriceList.Name,
                IsDefault = source.UsePriceList == UsePriceList.FromSaleCenter && IsDefaultSaleCenterPriceList(source.Location.SaleCenterId, source.PriceList.Id)
            },
            UsePriceList = source.UsePriceList,
            PreparationsReady = source.PreparationsReady,
            PendingAmount = source.PendingAmount,
            PrepaidAmount = source.Payments.Amount,
            TipAmount = source.Payments.TipAmount,
            Customer = source.Customer != null ? customerMapper.Map(source.Customer) : new BuyerCustomerDTO(),
            DocumentPayments = source.Payments.Select(x => documentMapper.Map(x)).ToArray(),
            Offers = source.Offers.Select(offerMapper.Map).ToArray(),
            OpenerUser = source.OpenerUser.Name,
            BlockerPos = source.BlockerPos.Name,
            CurrentUser = source.CurrentUser.Name,
            FriendlyName = source.FriendlyName,
            HasOnlineReservation = HasAssociatedReservation(source),
            TablePaymentReference = source.Id.AsTablePaymentReference(),
            AppliedDiscountId = source.AppliedNamedDiscount.Id,
            AppliedDiscountCode = source.AppliedNamedDiscount.Code,
            AppliedDiscountMode = source.AppliedNamedDiscount != Domain.Offers.AppliedNamedDiscount.Null ? source.AppliedNamedDiscount.Mode : null,
            HasLoyaltyInfo = source.HasLoyaltyInfo,
            HasPhoneOrder = salesOrderDraft != null && salesOrderDraft.Type != SalesOrderType.Standard && salesOrderDraft.Type != SalesOrderType.Table,
            MinRequiredAmount = source.MinRequiredAmount
        };
    }

    /// <summary>
    /// Returns false when the sale center is not found, so an unknown sale center never marks a
    /// price list as default.
    /// </summary>
    private bool IsDefaultSaleCenterPriceList(int saleCenterId, int priceListId) {
        // The id comes from the ticket's location, not from the price list, so a ticket moved to
        // another sale center is checked against that center's default.
        var saleCenter = saleCenterRepository.FindById(saleCenterId);
        // Only ids are compared, so the price list names play no part in the result.
        return saleCenter != null && saleCenter.DefaultPriceList.Id == priceListId;
    }

    /// <summary>
    /// True only when the reservation repository returns a value for this ticket's id.
    /// </summary>
    private bool HasAssociatedReservation(Domain.Ordering.Ticket ticket) {
        // Runs on every Map call, whatever the ticket's state, and needs only the ticket id.
        var reservation = reservationRepository.FindByTicketId(ticket.Id);
        return reservation.HasValue;
    }
}

/*
 * Snapshot of an open ticket: its location, lines, discounts, amounts, customer, price list,
 * payments, offers and service charge, plus who opened it, who is using it and which POS blocks
 * it. The constructor marks it empty, not frozen and not in use. It sets amounts to zero and
 * strings to empty, and gives every object member a new instance or an empty array. The nullable
 * business day, companion count and discount mode start null, and the global id starts as
 * Guid.Empty.
 */
using System;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class TicketDTO
    {
        public TicketDTO()
        {
            Id = 0;
            TablePaymentReference = string.Empty;
            OpenerUser = string.Empty;
            CurrentUser = string.Empty;
            BlockerPos = string.Empty;
            // IsEmpty is a separate flag and is not derived from Lines. It starts true, alongside
            // an empty line array.
            IsEmpty = true;
            BusinessDay = null;
            Location = new TicketLocationDTO();
            Lines = new TicketLineDTO[0];
            IsFrozen = false;
            DiscountPercentage = 0;
            CashDiscount = 0;
            VatIncluded = false;
            DiscountRate = 0;
            TableCompanions = null;
            IsInUse = false;
            NetAmount = 0;
            Customer = new BuyerCustomerDTO();
            SurchargeAmount = 0;
            PriceList = new PriceListDTO();
            // UsePriceList starts as FromSaleCenter, while PriceList holds a new empty object.
            UsePriceList = UsePriceList.FromSaleCenter;
            PreparationsReady = false;
            DocumentPayments = new DocumentPaymentDTO[0];
            Offers = new OfferInListDTO[0];
            FriendlyName = "";
            HasOnlineReservation = false;
            GlobalId = System.Guid.Empty;
            GrossAmount = 0;
            ServiceChargeAmount = 0;
            AppliedServiceCharge = new AppliedServiceChargeDTO();
            AppliedDiscountCode = "";
            AppliedDiscountMode = null;
            HasLoyaltyInfo = false;
            HasPhoneOrder = false;
            AppliedDiscountId = 0;
            MinRequiredAmount = 0;
        }

        /// <summary>
        /// One shared default instance built by the constructor. TicketDTO does not override
        /// Equals, so comparing a ticket with Null compares references.
        /// </summary>
        public static readonly TicketDTO Null = new TicketDTO();

        public int Id { get; set; }
        public bool IsEmpty { get; set; }
        public TicketLocationDTO Location { get; set; }
        public TicketLineDTO[] Lines { get; set; }
        public bool IsFrozen { get; set; }
        public decimal DiscountRate { get; set; }
        public decimal DiscountPercentage { get; set; }
        /// <summary>
        /// The constructor does not set DiscountPercentageInCash, PendingAmount, PrepaidAmount or
        /// TipAmount, so they start at the decimal default, 0.
        /// </summary>
        public decimal DiscountPercentageInCash { get; set; }
        public decimal CashDiscount { get; set; }
        public bool VatIncluded { get; set; }
        /// <summary>
        /// BusinessDay, TableCompanions and AppliedDiscountMode are nullable and start null, which
        /// keeps "not set" apart from any real value.
        /// </summary>
        public DateTime? BusinessDay { get; set; }
        public int? TableCompanions { get; set; }
        public bool IsInUse { get; set; }
        public decimal NetAmount { get; set; }
        public BuyerCustomerDTO Customer { get; set; }
        public decimal SurchargeAmount { get; set; }
        public PriceListDTO PriceList { get; set; }
        public UsePriceList UsePriceList { get; set; }
        public bool PreparationsReady { get; set; }
        public DocumentPaymentDTO[] DocumentPayments { get; set; }
        public decimal PendingAmount { get; set; }
        public decimal PrepaidAmount { get; set; }
        public decimal TipAmount { get; set; }
        public OfferInListDTO[] Offers { get; set; }
        public string OpenerUser { get; set; }
        public string BlockerPos { get; set; }
        public string FriendlyName { get; set; }
        public string CurrentUser { get; set; }
        public bool HasOnlineReservation { get; set; }
        public string TablePaymentReference { get; set; }
        public System.Guid GlobalId { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal ServiceChargeAmount { get; set; }
        public AppliedServiceChargeDTO AppliedServiceCharge { get; set; }
        public string AppliedDiscountCode { get; set; }
        public DiscountMode? AppliedDiscountMode { get; set; }
        public bool HasLoyaltyInfo { get; set; }
        public bool HasPhoneOrder { get; set; }
        public int AppliedDiscountId { get; set; }
        public decimal MinRequiredAmount { get; set; }
    }
}

/*
 * Editable form of an offer, covering name, code, validity dates, source and target sale formats
 * with their quantities, discount amount and mode, schedule, fixed prices and POS group scope.
 * Existing arrays list the choices for type, application mode, apply-by and candidate selection.
 * The constructor starts the offer as a direct discount over all tickets, applied by groups and
 * choosing the cheapest target, with empty sale-format and price arrays.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class OfferForEditionDTO : IWithIdentity
    {
        public OfferForEditionDTO()
        {
            Id = 0;
            Name = new TranslatableStringDTO();
            Code = string.Empty;
            SourceSaleFormats = [];
            TargetSaleFormats = [];
            DiscountPercentageOrCash = 0.00m;
            // RequiredSourceQuantity and MaxTargetQuantity start at zero, and their decimal type
            // allows fractional quantities.
            RequiredSourceQuantity = 0.00m;
            MaxTargetQuantity = 0.00m;
            Type = OfferType.DirectDiscount;
            ExistingTypes = [];
            Schedule = new OfferScheduleDTO();
            FixedPrices = [];
            ExistingApplicationModes = [];
            ApplicationMode = OfferApplicationMode.AllTickets;
            ApplyBy = DiscountStrategyApplyBy.Groups;
            ExistingApplyBy = [];
            // A new offer starts with ValidForAllPosGroups false and an empty ValidPosGroups
            // array. NamedDiscountForEditionDTO and PaymentMethodForEditionDTO start with the flag
            // true instead.
            ValidForAllPosGroups = false;
            ValidPosGroups = [];
            ExistingPosGroups = [];
            DiscountMode = DiscountMode.Rate;
            TargetSelection = OfferCandidates.Cheapest;
            ExistingOfferCandidates = [];
            // Stays null until a value is assigned, and the nullable int lets callers tell that
            // state apart from zero.
            MaxApplicationsPerTicket = null;
        }
        public int Id { get; set; }
        public TranslatableStringDTO Name { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// The constructor does not set From or To, so both start at default(DateTime), which is
        /// the same as DateTime.MinValue.
        /// </summary>
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public OfferType Type { get; set; }
        public SaleFormatInListDTO[] SourceSaleFormats { get; set; }
        public SaleFormatInListDTO[] TargetSaleFormats { get; set; }
        public decimal RequiredSourceQuantity { get; set; }
        public decimal MaxTargetQuantity { get; set; }
        public decimal DiscountPercentageOrCash { get; set; }
        public OfferType[] ExistingTypes { get; set; }
        public OfferScheduleDTO Schedule { get; set; }
        public PriceListFixedPriceDTO[] FixedPrices { get; set; }
        public OfferApplicationMode[] ExistingApplicationModes { get; set; }
        public OfferApplicationMode ApplicationMode { get; set; }
        public DiscountStrategyApplyBy ApplyBy { get; set; }
        public DiscountStrategyApplyBy[] ExistingApplyBy { get; set; }
        public PosGroupInListDTO[] ValidPosGroups { get; set; }
        public bool ValidForAllPosGroups { get; set; }
        public PosGroupInListDTO[] ExistingPosGroups { get; set; }
        public DiscountMode DiscountMode { get; set; }
        public OfferCandidates TargetSelection { get; set; }
        public OfferCandidates[] ExistingOfferCandidates { get; set; }
        public int? MaxApplicationsPerTicket { get; set; }
    }
}

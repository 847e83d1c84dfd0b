/*
 * Builds the offer edit DTO. It loads all POS groups and price lists, copies the offer's dates,
 * schedule and application settings, and lists every value of the offer-related enums for the
 * editor's pickers. It then fills the strategy-specific fields by dispatching on the offer's
 * strategy type. The price-list rows start with a null Price, and only the fixed-price strategy
 * fills them in, so for other strategies every row stays empty. Percentages are shown as the rate
 * times 100 for rate-mode discounts.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class OfferToOfferForEditionDTOMapper : IMapper<CALVILIO.POS.Domain.Offers.Offer, OfferForEditionDTO>
    {
        private readonly IProductLoader productLoader;
        private readonly IPriceListRepository priceListRepository;
        private readonly IPosGroupRepository posGroupRepository;
        private readonly IMapper<PosGroup, PosGroupInListDTO> posGroupMapper;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public OfferToOfferForEditionDTOMapper(IProductLoader productLoader, 
            IPriceListRepository priceListRepository, 
            IPosGroupRepository posGroupRepository,
            IMapper<PosGroup, PosGroupInListDTO> posGroupMapper,
            ITranslatableStringDAO translatableStringDAO)
        {
            this.productLoader = productLoader;
            this.priceListRepository = priceListRepository;
            this.posGroupMapper = posGroupMapper;
            this.posGroupRepository = posGroupRepository;
            this.translatableStringDAO = translatableStringDAO;
        }

        public OfferForEditionDTO Map(Offer source)
        {
            var existingPosGroups = posGroupRepository.FindAll().Select(posGroupMapper.Map).ToArray();

            //If only one posgroup exits in the DB or offer is for all groups the combo should not be visible in the screen
            bool allGroups = source.ValidForAllPosGroups || existingPosGroups.Length == 1;
            // When allGroups holds, the valid list is sent empty even if the offer stores groups.
            // With exactly one group in the database, the DTO reports ValidForAllPosGroups as true
            // even when the offer's stored flag is false.
            var validPosGroups = allGroups ? new PosGroupInListDTO[0] :
                source.ValidPosGroups.Select(posGroupMapper.Map).ToArray();

            // One PriceListFixedPriceDTO row is built per price list, each with a null Price that
            // MapStrategy fills only for fixed-price offers.
            var priceLists = priceListRepository.FindAll().ToArray();

            OfferForEditionDTO dto = new OfferForEditionDTO
            {
                Id = source.Id,
                Code = source.Code,
                Name = translatableStringDAO.Load(DBTranslationKeys.OfferName(source.Id), source.Name),
                From = source.FromDate,
                To = source.ToDate,
                ApplicationMode = source.ApplicationMode,
                MaxApplicationsPerTicket = source.MaxApplicationsPerTicket,
                Schedule = new OfferScheduleDTO
                {
                    StartTime = source.Schedule.StartTime,
                    EndTime = source.Schedule.EndTime,
                    Monday = source.Schedule.Monday,
                    Tuesday = source.Schedule.Tuesday,
                    Wednesday = source.Schedule.Wednesday,
                    Thursday = source.Schedule.Thursday,
                    Friday = source.Schedule.Friday,
                    Saturday = source.Schedule.Saturday,
                    Sunday = source.Schedule.Sunday
                },
                ExistingTypes = (OfferType[])Enum.GetValues(typeof(OfferType)),
                ExistingApplicationModes = (OfferApplicationMode[])Enum.GetValues(typeof(OfferApplicationMode)),
                ExistingApplyBy = (DiscountStrategyApplyBy[])Enum.GetValues(typeof(DiscountStrategyApplyBy)),
                FixedPrices = priceLists.Select(x => new PriceListFixedPriceDTO
                {
                    PriceListId = x.Id,
                    Price = null,
                    PriceListName = x.Name
                }).ToArray(),
                ExistingPosGroups = existingPosGroups,
                ValidForAllPosGroups = allGroups,
                ValidPosGroups = validPosGroups,
                ExistingOfferCandidates = (OfferCandidates[])Enum.GetValues(typeof(OfferCandidates))
            };
            
            // Runs after the initializer because the fixed-price branch writes into the
            // FixedPrices rows created above.
            MapStrategy(source.Strategy, dto);
            return dto;
        }

        /// <summary>
        /// Chooses the strategy overload by Type. A null strategy yields DirectDiscount with no
        /// strategy fields set. DirectDiscount and FixedPrice are cast to their classes, and any
        /// other type is cast to PackStrategy, which throws InvalidCastException if the object is
        /// not one.
        /// </summary>
        private void MapStrategy(IOfferStrategy strategy, OfferForEditionDTO dto)
        {
            if (strategy == null)
            {
                dto.Type = OfferType.DirectDiscount;
                return;
            }
            dto.Type = strategy.Type;
            if (dto.Type == OfferType.DirectDiscount)
            {
                this.MapStrategy((DiscountStrategy)strategy, dto);
            }
            else if (dto.Type == OfferType.FixedPrice)
            {
                this.MapStrategy((FixedPriceStrategy)strategy, dto);
            }
            else
            {
                this.MapStrategy((PackStrategy)strategy, dto);
            }
        }

        private void MapStrategy(DiscountStrategy strategy, OfferForEditionDTO dto)
        {
            dto.RequiredSourceQuantity = strategy.RequiredQuantity;
            // Rate mode scales the stored fraction to a percentage (for example, 0.1 becomes 10),
            // while cash values pass through unchanged. Source sale formats are resolved from the
            // stored Ids by the product loader.
            dto.DiscountPercentageOrCash = strategy.DiscountMode == DiscountMode.Rate ? strategy.DiscountRateOrCash * 100 : strategy.DiscountRateOrCash;
            dto.DiscountMode = strategy.DiscountMode;
            dto.SourceSaleFormats = productLoader.FindSaleFormatsSaleableAsMainOrAddinByIds(strategy.SaleFormatIds);
            dto.ApplyBy = strategy.ApplyBy;
            dto.TargetSelection = strategy.TargetSelection;
        }

        private void MapStrategy(PackStrategy strategy, OfferForEditionDTO dto)
        {
            // Pack offers carry both source and target sale formats and a cap on discounted
            // targets. ApplyBy is not set here, so it keeps whatever value the new DTO holds.
            dto.DiscountPercentageOrCash = strategy.DiscountMode == DiscountMode.Rate ? strategy.TargetDiscountRateOrCash * 100 : strategy.TargetDiscountRateOrCash;
            dto.DiscountMode = strategy.DiscountMode;
            dto.MaxTargetQuantity = strategy.MaxTargetQuantity;
            dto.RequiredSourceQuantity = strategy.RequiredSourceQuantity;
            dto.SourceSaleFormats = productLoader.FindSaleFormatsSaleableAsMainOrAddinByIds(strategy.SourceSaleFormatIds);
            dto.TargetSaleFormats = productLoader.FindSaleFormatsSaleableAsMainOrAddinByIds(strategy.TargetSaleFormatIds);
            dto.TargetSelection = strategy.TargetSelection;
        }

        private void MapStrategy(FixedPriceStrategy strategy, OfferForEditionDTO dto)
        {
            dto.RequiredSourceQuantity = strategy.RequiredQuantity;
            // Fills the null Price of each row created in Map with the strategy's price for that
            // price list. DiscountMode, ApplyBy and TargetSelection are not set for fixed-price
            // offers.
            dto.FixedPrices.Each(x => x.Price = strategy.GetPrice(x.PriceListId));
            dto.SourceSaleFormats = productLoader.FindSaleFormatsSaleableAsMainOrAddinByIds(strategy.SaleFormatIds);
        }
    }
}

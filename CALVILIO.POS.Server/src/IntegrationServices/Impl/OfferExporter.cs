/*
 * Exports every offer without a deletion date as an OfferModel under the "Offers" element. The
 * base exporter calls GetItemsToExport, and each loaded Offer is mapped field by field. The
 * offer's Type picks which one of the Discount, FixedPrice or Custom sections is marked found,
 * while the other two stay not found. Schedule start and end are cut down to their time of day, so
 * only the clock time is written.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class OfferExporter<TDocument> : MasterDataExporter<TDocument, OfferModel>
    {
        public OfferExporter(IModelWriter<TDocument> writer)
            : base(writer)
        { }

        /// <summary>
        /// Same element name that OfferImporter reads.
        /// </summary>
        protected override string ElementName
        {
            get { return "Offers"; }
        }

        protected override IEnumerable<OfferModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            // Offers with a DeletionDate are left out. DistinctRootEntity collapses duplicate
            // Offer rows that joins can return, and List() runs the query once. The Select after
            // it is deferred, so the strategy mapping runs only when the writer enumerates the
            // sequence.
            return UnitOfWork.CurrentSession.QueryOver<Offer>()
                .Where(x => x.DeletionDate == null)
                .TransformUsing(NHibernate.Transform.Transformers.DistinctRootEntity)
                .List()
                .Select(offer => new OfferModel
                {
                    Id = offer.Id,
                    Name = offer.Name,
                    Code = offer.Code,
                    ApplicationMode = offer.ApplicationMode.ToString(),
                    FromDate = offer.FromDate,
                    ToDate = offer.ToDate,
                    StartTime = offer.Schedule.StartTime.TimeOfDay,
                    EndTime = offer.Schedule.EndTime.TimeOfDay,
                    ApplyOnMonday = offer.Schedule.Monday,
                    ApplyOnTuesday = offer.Schedule.Tuesday,
                    ApplyOnWednesday = offer.Schedule.Wednesday,
                    ApplyOnThursday = offer.Schedule.Thursday,
                    ApplyOnFriday = offer.Schedule.Friday,
                    ApplyOnSaturday = offer.Schedule.Saturday,
                    ApplyOnSunday = offer.Schedule.Sunday,
                    DeletionDate = offer.DeletionDate.AsOptional("DeletionDate"),
                    MaxApplicationsPerTicket = offer.MaxApplicationsPerTicket.AsFound("MaxApplicationsPerTicket"),
                    Discount = GetDiscountModel(offer),
                    FixedPrice = GetFixedPriceModel(offer),
                    Custom = GetCustomModel(offer)
                });
        }

        /// <summary>
        /// Any offer that isn't a direct discount gets a not-found section. Otherwise DiscountMode
        /// picks which one of CashDiscount or DiscountRate is found, and both carry the same
        /// DiscountRateOrCash value. Example: mode Cash with 5 gives CashDiscount found as 5 and
        /// DiscountRate not found.
        /// </summary>
        private XOptional<DiscountOfferModel> GetDiscountModel(Offer offer)
        {
            if (offer.Type != OfferType.DirectDiscount)
            {
                return XOptionalNullable<DiscountOfferModel>.NotFound("Discount");
            }
            // The cast expects Type and Strategy to agree; a strategy of another class throws
            // InvalidCastException.
            var strategy = (DiscountStrategy)offer.Strategy;

            return new DiscountOfferModel
            {
                Discounts = new OfferDiscountsModel
                {
                    CashDiscount = strategy.DiscountMode == DiscountMode.Cash
                                    ? XOptionalNullable<decimal>.Found("CashDiscount", strategy.DiscountRateOrCash)
                                    : XOptionalNullable<decimal>.NotFound("CashDiscount"),
                    DiscountRate = strategy.DiscountMode == DiscountMode.Rate
                                    ? XOptionalNullable<decimal>.Found("DiscountRate", strategy.DiscountRateOrCash)
                                    : XOptionalNullable<decimal>.NotFound("DiscountRate"),
                },
                ApplyBy = strategy.ApplyBy.AsFound("ApplyBy"),
                RequiredQuantity = strategy.RequiredQuantity,
                TargetSelection = strategy.TargetSelection.AsFound("TargetSelection"),
                Products = strategy.SaleFormatIds
            }.AsFound("Discount");
        }

        /// <summary>
        /// Only fixed-price offers fill this section. Prices holds one entry per price list id the
        /// strategy reports as registered, with GetPrice(id).Value as its amount. OfferImporter
        /// turns this array back into a dictionary keyed by PriceListId.
        /// </summary>
        private XOptional<FixedPriceOfferModel> GetFixedPriceModel(Offer offer)
        {
            if (offer.Type != OfferType.FixedPrice)
            {
                return XOptionalNullable<FixedPriceOfferModel>.NotFound("FixedPrice");
            }
            var strategy = (FixedPriceStrategy)offer.Strategy;

            return new FixedPriceOfferModel
            {
                RequiredQuantity = strategy.RequiredQuantity,
                Products = strategy.SaleFormatIds,
                Prices = strategy.GetRegisteredPriceLists()
                             .Select(priceListId => new PriceOfferModel
                             {
                                 PriceListId = priceListId,
                                 Value = strategy.GetPrice(priceListId).Value
                             }).ToArray()
            }.AsFound("FixedPrice");
        }

        /// <summary>
        /// Every offer type other than FixedPrice and DirectDiscount lands here, with its strategy
        /// cast to PackStrategy. The Cash/Rate split matches GetDiscountModel but reads
        /// TargetDiscountRateOrCash.
        /// </summary>
        private XOptional<CustomOfferModel> GetCustomModel(Offer offer)
        {
            if (offer.Type.IsIn(OfferType.FixedPrice, OfferType.DirectDiscount))
            {
                return XOptionalNullable<CustomOfferModel>.NotFound("Custom");
            }
            var strategy = (PackStrategy)offer.Strategy;

            return new CustomOfferModel
            {
                RequiredSourceQuantity = strategy.RequiredSourceQuantity,
                MaxTargetQuantity = strategy.MaxTargetQuantity,
                Discounts = new OfferDiscountsModel
                {
                    CashDiscount = strategy.DiscountMode == DiscountMode.Cash
                                    ? XOptionalNullable<decimal>.Found("CashDiscount", strategy.TargetDiscountRateOrCash)
                                    : XOptionalNullable<decimal>.NotFound("CashDiscount"),
                    DiscountRate = strategy.DiscountMode == DiscountMode.Rate
                                    ? XOptionalNullable<decimal>.Found("DiscountRate", strategy.TargetDiscountRateOrCash)
                                    : XOptionalNullable<decimal>.NotFound("DiscountRate"),
                },
                SourceProducts = strategy.SourceSaleFormatIds,
                TargetProducts = strategy.TargetSaleFormatIds,
                TargetSelection = strategy.TargetSelection.AsFound("TargetSelection")
            }.AsFound("Custom");
        }

        /// <summary>
        /// Builds the same OfferModel as the projection in GetItemsToExport, for one offer.
        /// </summary>
        private OfferModel ToOfferModel(Offer offer)
        {
            return new OfferModel
            {
                Id = offer.Id,
                Name = offer.Name,
                Code = offer.Code,
                ApplicationMode = offer.ApplicationMode.ToString(),
                FromDate = offer.FromDate,
                ToDate = offer.ToDate,
                StartTime = offer.Schedule.StartTime.TimeOfDay,
                EndTime = offer.Schedule.EndTime.TimeOfDay,
                ApplyOnMonday = offer.Schedule.Monday,
                ApplyOnTuesday = offer.Schedule.Tuesday,
                ApplyOnWednesday = offer.Schedule.Wednesday,
                ApplyOnThursday = offer.Schedule.Thursday,
                ApplyOnFriday = offer.Schedule.Friday,
                ApplyOnSaturday = offer.Schedule.Saturday,
                ApplyOnSunday = offer.Schedule.Sunday,
                DeletionDate = offer.DeletionDate.AsOptional("DeletionDate"),
                MaxApplicationsPerTicket = offer.MaxApplicationsPerTicket.AsFound("MaxApplicationsPerTicket"),
                Discount = GetDiscountModel(offer),
                FixedPrice = GetFixedPriceModel(offer),
                Custom = GetCustomModel(offer)
            };
        }
    }
}

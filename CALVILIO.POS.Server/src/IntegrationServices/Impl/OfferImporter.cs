/*
 * Reads OfferModel items from an imported document and creates or updates the Offer with each
 * model's Id. For every item, SaveItem loads any stored offer and has GetStrategy build a new
 * strategy from the single section the model carries. A missing offer is then created under that
 * fixed id. After that, all scalar and schedule fields are overwritten, the session is flushed and
 * the offer is evicted. A discount section must hold exactly one of a cash amount or a rate. The
 * model classes below are the shape shared with OfferExporter.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;
using log4net;
using NHibernate;
using System;
using System.Linq;
using System.Text;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class OfferImporter<TDocument> : Importer<TDocument, OfferModel>
    {
        public OfferImporter(ILog logger 
                             , IDocumentValidator<TDocument> validator
                             , IModelReader<TDocument> reader
                             , IObjectPersister<ServerSettings> settingsStore)
            : base(logger, validator, reader, settingsStore)
        { }

        protected override string ElementName
        {
            get { return "Offers"; }
        }

        /// <summary>
        /// The strategy is built before the null check because a new Offer needs it in its
        /// constructor. GetStrategy also takes the loaded offer so it can keep discount settings
        /// the model leaves out.
        /// </summary>
        protected override void SaveItem(OfferModel model, GlobalData global)
        {            
            var offer = UnitOfWork.CurrentSession.Get<Offer>(model.Id);
            IOfferStrategy strategy = GetStrategy(model, offer.ToMaybe());

            if (offer == null)
            {
                // A new offer keeps the model's Id rather than a generated one. The strategy is
                // saved before the offer that refers to it. Replicate with
                // ReplicationMode.Exception inserts under that fixed id and throws if a row with
                // that id already exists.
                offer = IntegrationServicesExtensions.SetIdFromIntegrationServices(
                    new Offer(model.FromDate, model.ToDate, model.Name, model.Code, strategy), model.Id);
                UnitOfWork.CurrentSession.Save(strategy);

                UpdateDeletionDate(offer, model.DeletionDate);

                UnitOfWork.CurrentSession.Replicate(offer, ReplicationMode.Exception);
            }

            // New and loaded offers both fall through to the same update below, so a created offer
            // also gets every field applied.
            UpdateDeletionDate(offer, model.DeletionDate);

            offer.Strategy = strategy;
            // The parse ignores case; a string that matches no OfferApplicationMode member throws
            // and fails this item.
            offer.ApplicationMode = (OfferApplicationMode)Enum.Parse(typeof(OfferApplicationMode), model.ApplicationMode, true);
            offer.FromDate = model.FromDate;
            offer.ToDate = model.ToDate;
            // Only the time of day is exported, so it is re-anchored to today: a StartTime of
            // 09:30 becomes today at 09:30.
            offer.Schedule.SetTimeInterval(SystemTime.Today().Add(model.StartTime), SystemTime.Today().Add(model.EndTime));
            offer.Schedule.Monday = model.ApplyOnMonday;
            offer.Schedule.Tuesday = model.ApplyOnTuesday;
            offer.Schedule.Wednesday = model.ApplyOnWednesday;
            offer.Schedule.Thursday = model.ApplyOnThursday;
            offer.Schedule.Friday = model.ApplyOnFriday;
            offer.Schedule.Saturday = model.ApplyOnSaturday;
            offer.Schedule.Sunday = model.ApplyOnSunday;
            // If the element is absent, the stored limit stays as it is. If it is present but
            // empty, the limit becomes null; if it has a value, that value replaces it.
            if (model.MaxApplicationsPerTicket.IsPresent)
                offer.MaxApplicationsPerTicket = model.MaxApplicationsPerTicket.HasValue
                                                    ? model.MaxApplicationsPerTicket.Value
                                                    : (int?)null;

            // Flush writes this item's changes now. Evict then detaches the offer so the session
            // does not keep tracking every imported offer.
            UnitOfWork.CurrentSession.Flush();
            UnitOfWork.CurrentSession.Evict(offer);
        }

        private IOfferStrategy GetStrategy(OfferModel item, Maybe<Offer> offer)
        {
            // Fails unless exactly one section is present, so a model with none fails as surely as
            // one with two. Only the present section's IfPresent callback runs, and that callback
            // assigns strategy.
            Check.Require(new bool[] { item.Custom.IsPresent,
                                           item.Discount.IsPresent,
                                           item.FixedPrice.IsPresent }
                                        .Count(x => x) == 1, 
                                        "No debería existir más de una estrategia definida en el Xml");
            IOfferStrategy strategy = null;
            // A missing TargetSelection becomes default(OfferCandidates); the stored offer's value
            // is not consulted here.
            item.Custom.IfPresent(details =>

                                strategy = new PackStrategy(details.SourceProducts,
                                                            details.RequiredSourceQuantity,
                                                            details.TargetProducts,
                                                            details.MaxTargetQuantity,
                                                            GetDiscountRateOrCash(details.Discounts),
                                                            GetDiscountMode(details.Discounts),
                                                            details.TargetSelection.IsPresent
                                                                ? details.TargetSelection.Value
                                                                : default(OfferCandidates)));
            // ToDictionary throws ArgumentException if two Price entries share a PriceListId.
            item.FixedPrice.IfPresent(details =>
                                     strategy = new FixedPriceStrategy(details.Products,
                                                                       details.RequiredQuantity,
                                                                       details.Prices.ToDictionary(x => x.PriceListId, x => x.Value)));
            // ApplyBy and TargetSelection come from the model when present. If absent, an existing
            // offer whose strategy is a DiscountStrategy keeps its stored value, and every other
            // case uses the enum default. Example: a document without ApplyBy keeps the stored
            // ApplyBy on update, while a new offer gets default(DiscountStrategyApplyBy).
            item.Discount.IfPresent(details =>
                                    strategy = new DiscountStrategy(details.Products,
                                                                    details.RequiredQuantity,
                                                                    GetDiscountRateOrCash(details.Discounts),
                                                                    GetDiscountMode(details.Discounts),
                                                                    offer.Convert(o => details.ApplyBy.IsPresent
                                                                                        ? details.ApplyBy.Value
                                                                                        : ((o.Strategy as DiscountStrategy)?.ApplyBy ?? default(DiscountStrategyApplyBy)))
                                                                         .GetValueOr(details.ApplyBy.IsPresent ? details.ApplyBy.Value : default(DiscountStrategyApplyBy)),
                                                                    offer.Convert(o => details.TargetSelection.IsPresent
                                                                                        ? details.TargetSelection.Value
                                                                                        : ((o.Strategy as DiscountStrategy)?.TargetSelection ?? default(OfferCandidates)))
                                                                         .GetValueOr(details.TargetSelection.IsPresent ? details.TargetSelection.Value : default(OfferCandidates))));
            return strategy;
        }

        /// <summary>
        /// Requires exactly one of CashDiscount and DiscountRate; having neither or both throws.
        /// </summary>
        private void CheckDiscountRateOrCash(OfferDiscountsModel discounts)
        {
            if ((!discounts.CashDiscount.IsPresent && !discounts.DiscountRate.IsPresent)
                || (discounts.CashDiscount.IsPresent && discounts.DiscountRate.IsPresent))
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_OFFER_WITHOUT_VALID_DISCOUNTS));
            }
        }
 
        /// <summary>
        /// Example: CashDiscount found with 5 returns 5; only DiscountRate found with 10 returns
        /// 10.
        /// </summary>
        private decimal GetDiscountRateOrCash(OfferDiscountsModel discounts)
        {
            CheckDiscountRateOrCash(discounts);
            return !discounts.CashDiscount.IsPresent
                        ? discounts.DiscountRate.Value
                        : discounts.CashDiscount.Value;
        }

        /// <summary>
        /// Uses the same presence test as GetDiscountRateOrCash, so the mode matches the value it
        /// returned: cash present gives Cash, otherwise Rate.
        /// </summary>
        private DiscountMode GetDiscountMode(OfferDiscountsModel discounts)
        {
            CheckDiscountRateOrCash(discounts);
            return !discounts.CashDiscount.IsPresent
                        ? DiscountMode.Rate
                        : DiscountMode.Cash;
        }
        protected override string FormatErrorMessage(OfferModel item)
        {
            return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_OFFER, item.Id, item.Name);
        }

        protected override Func<OfferModel, object> SortExpression
        {
            // A present, non-null DeletionDate is the key; anything else maps to
            // DateTime.MaxValue, which is greater than every real deletion date.
            get { return x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue
                               ? x.DeletionDate.Value
                               : DateTime.MaxValue; }
        }
    }
   #region models

    public class PriceOfferModel
    {
        public int PriceListId { get; set; }
        public decimal Value { get; set; }
    }

    public class FixedPriceOfferModel
    {
        [SerializeAsArray(ElementName = "Product", AttributeName = "Id")]
        public int[] Products { get; set; }
        public decimal RequiredQuantity { get; set; }
        [SerializeAsArray(ElementName = "Price")]
        public PriceOfferModel[] Prices { get; set; }
    }

    public class OfferDiscountsModel
    {
        /// <summary>
        /// On import exactly one of the two must be present. The exporter marks one as found
        /// according to the strategy's DiscountMode.
        /// </summary>
        public XOptional<decimal> DiscountRate { get; set; }
        public XOptional<decimal> CashDiscount { get; set; }
    }

    public class DiscountOfferModel
    {
        /// <summary>
        /// Both optional fields start as not found, so a document that omits them reads as absent
        /// and GetStrategy falls back to the stored or default values.
        /// </summary>
        public DiscountOfferModel()
        {
            ApplyBy = XOptionalNullable<DiscountStrategyApplyBy>.NotFound("ApplyBy");
            TargetSelection = XOptionalNullable<OfferCandidates>.NotFound("TargetSelection");
        }
        [SerializeAsArray(ElementName = "Product", AttributeName = "Id")]
        public int[] Products { get; set; }
        [SerializeInline]
        public OfferDiscountsModel Discounts { get; set; }
        public decimal RequiredQuantity { get; set; }
        public XOptional<DiscountStrategyApplyBy> ApplyBy { get; set; }
        public XOptional<OfferCandidates> TargetSelection { get; set; }
    }

    public class CustomOfferModel
    {
        public decimal RequiredSourceQuantity { get; set; }
        public decimal MaxTargetQuantity { get; set; }
        [SerializeInline]
        public OfferDiscountsModel Discounts { get; set; }
        [SerializeAsArray(ElementName = "Product", AttributeName = "Id")]
        public int[] SourceProducts { get; set; }
        [SerializeAsArray(ElementName = "Product", AttributeName = "Id")]
        public int[] TargetProducts { get; set; }
        public XOptional<OfferCandidates> TargetSelection { get; set; }
    }

    [SerializeAs("Offer")]
    public class OfferModel
    {
        /// <summary>
        /// The three strategy sections start as not found, so only the one the document supplies
        /// becomes present, which GetStrategy's exactly-one check relies on.
        /// </summary>
        public OfferModel()
        {
            DeletionDate = XOptionalNullable<DateTime>.NotFound("DeletionDate");
            Custom = XOptionalNullable<CustomOfferModel>.NotFound("Custom");
            Discount = XOptionalNullable<DiscountOfferModel>.NotFound("Discount");
            FixedPrice = XOptionalNullable<FixedPriceOfferModel>.NotFound("FixedPrice");
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string ApplicationMode { get; set; }
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
        public XOptionalNullable<int> MaxApplicationsPerTicket { get; set; }
        [SerializeAsDate]
        public DateTime FromDate { get; set; }
        [SerializeAsDate]
        public DateTime ToDate { get; set; }
        [SerializeAsTime]
        public TimeSpan StartTime { get; set; }
        [SerializeAsTime]
        public TimeSpan EndTime { get; set; }
        public bool ApplyOnMonday { get; set; }
        public bool ApplyOnTuesday { get; set; }
        public bool ApplyOnWednesday { get; set; }
        public bool ApplyOnThursday { get; set; }
        public bool ApplyOnFriday { get; set; }
        public bool ApplyOnSaturday { get; set; }
        public bool ApplyOnSunday { get; set; }
        public XOptional<CustomOfferModel> Custom { get; set; }
        public XOptional<DiscountOfferModel> Discount { get; set; }
        public XOptional<FixedPriceOfferModel> FixedPrice { get; set; }
    }

    #endregion
}

/*
 * Seeds two sample offers, each valid from SystemTime.Today() for one month. LoadOffers reads the
 * sale formats of the coffee and beer families through the shared Session. It passes their ids to
 * a PackStrategy (coffees, 2x1) and a DiscountStrategy (beers, 50%), then saves each Offer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.Common.System;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public partial class RestaurantDataLoader : DefaultDataLoader
    {
        /// <summary>
        /// If a family has no sale formats, its strategy receives an empty id array and the offer
        /// is still saved.
        /// </summary>
        private void LoadOffers()
        {
            // Coffee ids are passed to the PackStrategy twice, as both the qualifying and the
            // rewarded set, so buying one coffee can make another one free.
            var candidatesForStrategy1 = new List<int>();
            // Beer ids feed the DiscountStrategy, whose rate 50*decimal.One/100 evaluates to 0.5.
            var candidatesForStrategy2 = new List<int>();

            // Both queries run eagerly with ToList so the ids are read before either offer is
            // saved. The families were set on products already saved, so flush them first: the
            // session only flushes on commit.
            Session.Flush();
            var coffeesFamilyCandidates = Session.Query<SaleFormat>()
                .Where(x => x.Product.Family.Id == families.Coffees.Id).ToList();

            var beersFamilyCandidates = Session.Query<SaleFormat>()
                .Where(x => x.Product.Family.Id == families.Beers.Id).ToList();

            // Only the ids are kept, so the offers hold plain ints rather than references to the
            // SaleFormat entities.
            candidatesForStrategy1.AddRange(coffeesFamilyCandidates.Select(sl => sl.Id));
            candidatesForStrategy2.AddRange(beersFamilyCandidates.Select(sl => sl.Id));

            // Offer 2x1
            Session.Save(new Offer(SystemTime.Today(), SystemTime.Today().AddMonths(1),
                Localize.Text(Res.Const.DEFAULT_DATA_LOADER_PACK_2X1_OFFER), "2x1",
                new PackStrategy(candidatesForStrategy1.ToArray(), decimal.One, candidatesForStrategy1.ToArray(),
                    decimal.One, decimal.One, DiscountMode.Rate, OfferCandidates.Cheapest)
                {
                    Type = OfferType.BuyOneGetOneFree
                }));

            // Offer 50%
            Session.Save(new Offer(SystemTime.Today(), SystemTime.Today().AddMonths(1),
                Localize.Text(Res.Const.DEFAULT_DATA_LOADER_DISCOUNT_50_OFFER), "50%",
                new DiscountStrategy(candidatesForStrategy2.ToArray(), decimal.One, 50*decimal.One/100, DiscountMode.Rate, DiscountStrategyApplyBy.Units, OfferCandidates.Cheapest)));
        }
    }
}

/*
 * Prices a fixed-price offer: whenever a ticket holds enough eligible units of the configured sale
 * formats, the most expensive ones are grouped and given cash discounts so the group costs the
 * price set for its price list. Apply checks eligibility with CanApplyDiscount, picks candidates
 * through the OffersExtensions helpers, splits off any surplus quantity, and spreads the discount
 * through ApplyDiscount. One maxApplications budget is shared by all price lists, and the split
 * lines are returned so the caller can relink them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
namespace CALVILIO.POS.Domain.Offers
{
    public class FixedPriceStrategy : Entity<FixedPriceStrategy>, IOfferStrategy
    {
        public FixedPriceStrategy()
        {
            pricesByPriceList = new Dictionary<int, decimal>();
        }
        public FixedPriceStrategy(int[] saleFormatIds, decimal requiredQuantity, IDictionary<int, decimal> pricesByPriceList)
        {
            Check.Require(requiredQuantity > 0, "requiredQuantity > 0");
            this.saleFormatIds = new HashSet<int>(saleFormatIds);
            this.requiredQuantity = requiredQuantity;
            this.pricesByPriceList = pricesByPriceList;
        }
        /// <summary>
        /// Returns no split lines unless the ticket's own price list has a price; after that, every
        /// registered price list is processed in turn. Because the lambda captures maxApplications,
        /// each application under one price list lowers what is left for the next.
        /// </summary>
        public virtual ApplyOfferResult Apply(Schedule schedule, Ticket ticket, AppliedOffer appliedOffer, int maxApplications = Int32.MaxValue, bool applyOfferOnFrozenTickets = false)
        {
            if (!pricesByPriceList.ContainsKey(ticket.PriceList.Id))
                return new ApplyOfferResult(new SplittedLine[0]);
            var splittedLines = new List<SplittedLine>();
            var priceListIds = pricesByPriceList.Keys;
            priceListIds.Each(priceListId =>
            {
                // Lines are read again on every pass because splitting and discounting change the
                // ticket; the loop ends once fewer than requiredQuantity eligible units remain or
                // the budget reaches zero.
                while (CanApplyDiscount(GetPriceListLines(ticket, priceListId), schedule) && maxApplications > 0)
                {
                    var candidates = GetPriceListLines(ticket, priceListId).GetCandidateLines(schedule, saleFormatIds.ToArray(), OfferCandidates.MostExpensive).TakeUntilTotalQuantityIsGreaterThan(requiredQuantity).ToArray();
                    // AddRange enumerates the lazy split iterator here, so the surplus is split
                    // off before ApplyDiscount runs; with requiredQuantity 3 and candidates of
                    // quantity 2 and 2, one unit is split off the second line.
                    splittedLines.AddRange(ticket.SplitLinesToApplyOfferIfNeeded(candidates, requiredQuantity));
                    ApplyDiscount(ticket, candidates, appliedOffer, priceListId);
                    maxApplications--;
                }
            });
            return new ApplyOfferResult(splittedLines.ToArray());
        }
        private static IEnumerable<TicketLine> GetPriceListLines(Ticket ticket, int priceListId)
        {
            return ticket.Lines.Where(x => x.Product.PriceListId == priceListId);
        }
        private bool CanApplyDiscount(IEnumerable<TicketLine> lines, Schedule schedule)
        {
            // True when the eligible quantities add up to at least requiredQuantity; quantities 1
            // and 2 against 3 qualify.
            return lines.GetCandidateLines(schedule, saleFormatIds.ToArray(), OfferCandidates.MostExpensive).Sum(x => x.Quantity) >= requiredQuantity;
        }
        private void ApplyDiscount(Ticket ticket, TicketLine[] lines, AppliedOffer appliedOffer, int priceListId)
        {
            if (!pricesByPriceList.ContainsKey(priceListId))
                return;
            var expectedPrice = pricesByPriceList[priceListId];
            ticket.DistributeCashDiscountBetweenLinesToReachExpectedPrice(lines, appliedOffer, expectedPrice);
        }
        public virtual int[] SaleFormatIds { get { return saleFormatIds.ToArray(); } }
        public virtual decimal RequiredQuantity { get { return requiredQuantity; } }
        public virtual int[] GetRegisteredPriceLists()
        {
            return pricesByPriceList.Keys.ToArray();
        }
        /// <summary>
        /// Null means no price is registered for that price list.
        /// </summary>
        public virtual decimal? GetPrice(int priceListId)
        {
            if (!pricesByPriceList.ContainsKey(priceListId))
                return null;
            return pricesByPriceList[priceListId];
        }
        public virtual OfferType Type { get { return OfferType.FixedPrice; } }
        public override string ToString()
        {
            return String.Format("Promoción Precio Fijo/{0}", Id);
        }
        private readonly ISet<int> saleFormatIds;
        private readonly decimal requiredQuantity;
        private readonly IDictionary<int, decimal> pricesByPriceList;
    }
}

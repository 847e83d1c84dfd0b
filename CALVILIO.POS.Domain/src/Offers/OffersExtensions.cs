/*
 * Helpers shared by offer strategies for picking and pricing ticket lines. GetCandidateLines
 * filters the lines an offer may still touch and orders them by unit price,
 * SplitLinesToApplyOfferIfNeeded splits off quantity beyond one application,
 * LinkToOriginalRootLine maps split lines to their root, and
 * DistributeCashDiscountBetweenLinesToReachExpectedPrice turns a target price into per-line cash
 * discounts applied to the ticket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using Math = CALVILIO.POS.Common.Ordering.Math;
namespace CALVILIO.POS.Domain.Offers
{
    public static class OffersExtensions
    {
        public static TicketLine[] GetCandidateLines(this IEnumerable<TicketLine> lines, Schedule schedule, int[] saleFormatIds, OfferCandidates offerCandidates = OfferCandidates.MostExpensive)
        {
            IEnumerable<TicketLine> candidates = lines.Where(line => line.CanApplyOffer(schedule, saleFormatIds));
            // MostExpensive sorts by unit price descending and Cheapest ascending; any other value
            // throws ArgumentOutOfRangeException.
            switch(offerCandidates)
            {
                case OfferCandidates.MostExpensive:
                    candidates = candidates.OrderByDescending(x => x.UnitPrice);
                    break;
                case OfferCandidates.Cheapest:
                    candidates = candidates.OrderBy(x => x.UnitPrice);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("offerCandidates");
            }
            return candidates.ToArray();
        }
        private static bool CanApplyOffer(this TicketLine line, Schedule schedule, int[] saleFormatIds)
        {
            // A line qualifies only if it carries no offer yet, has no cash discount or discount
            // rate, is not a menu item, has a listed sale format, and was created while the
            // schedule was active.
            return Equals(line.AppliedOffer, AppliedOffer.Null) && !line.HasCashDiscount && !line.HasDiscountRate && (line.Type != SoldProductType.MenuItem) && line.Product.SaleFormatId.IsIn(saleFormatIds) && schedule.IsActiveOn(line.CreationDate, Schedule.CheckMode.LeftClosedInterval);
        }
        public static IEnumerable<SplittedLine> SplitLinesToApplyOfferIfNeeded(this Ticket ticket, TicketLine[] candidates, decimal requiredQuantity)
        {
            // The surplus is split off the last candidate, which under MostExpensive ordering is
            // the cheapest; as an iterator, nothing is split until the result is enumerated.
            decimal giftQuantity = candidates.Sum(x => x.Quantity) - requiredQuantity;
            if (giftQuantity > 0)
            {
                TicketLine line = candidates.Last();
                yield return ticket.SplitLine(line, giftQuantity, true);
            }
        }
        public static IEnumerable<SplittedLine> LinkToOriginalRootLine(this IEnumerable<SplittedLine> splittedLines)
        {
            var lineTuples = splittedLines.Select(x => Tuple.Create(x.Original, x.Splitted)).ToArray();
            return lineTuples.Select(x => new SplittedLine(lineTuples.GetRoot(x.Item2), x.Item2)).ToList();
        }
        public static void DistributeCashDiscountBetweenLinesToReachExpectedPrice(this Ticket ticket, TicketLine[] lines, AppliedOffer appliedOffer, decimal expectedPrice)
        {
            decimal finalAmount = lines.Sum(x => x.TotalAmount);
            // Every line is scaled by one ratio rounded to two decimals, and the last line absorbs
            // the rounding remainder: three lines of 10 with expected price 10 give ratio 0.33,
            // prices 3.30, 3.30 and 3.40, discounts 6.70, 6.70 and 6.60. lines needs at least one
            // entry because the last slot is always written.
            decimal expectedPricePerEuro = finalAmount == 0 ? 0 : Math.Round(expectedPrice / finalAmount, 2);
            decimal[] allocatedPrices = lines.Select(x => Math.Round(x.TotalAmount * expectedPricePerEuro, 2)).ToArray();
            allocatedPrices[allocatedPrices.Length - 1] = expectedPrice - Math.Round(allocatedPrices.Reverse().Skip(1).Sum(), 2);
            var offerApplication = new OfferApplication(appliedOffer);
            for (int index = 0; index < lines.Count(); index++)
            {
                decimal cashDiscount = lines[index].TotalAmount - allocatedPrices[index];
                // A negative discount aborts the whole application before the ticket is changed; a
                // zero total with a positive expected price ends here.
                if (cashDiscount < 0)
                    throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_APPLY_OFFER_BECAUSE_PRICE_WOULD_BE_GREATER_THAN_CURRENT_PRICE, new object[] { appliedOffer.Code }));
                offerApplication.AddAffectedLine(lines[index], 0, cashDiscount);
            }
            ticket.ApplyOffer(offerApplication, true);
        }
    }
}

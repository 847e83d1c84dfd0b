/*
 * Applies and removes loyalty rewards on a ticket and forwards invoices that carry loyalty data to
 * the loyalty API. Apply and Unapply dispatch on the reward type to private helpers that set or
 * clear a cash discount, a discount rate, a named discount or an offer. Named discounts and offers
 * are found by the reward's code in their repositories through the public static lookup methods. A
 * reward type not listed in the switches leaves the ticket unchanged. Submit stores the API's
 * printer text on the invoice only after the API accepts the invoice.
 */
namespace CALVILIO.POS.Server.Services.Impl;

using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Loyalty;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Loyalty;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;

public class LoyaltyService : ILoyaltyService
{
    private readonly INamedDiscountRepository discountRepository;
    private readonly IOfferRepository offerRepository;
    private readonly ILoyaltyAPI api;

    public LoyaltyService(INamedDiscountRepository discountRepository, IOfferRepository offerRepository, ILoyaltyAPI api)
    {
        this.discountRepository = discountRepository;
        this.offerRepository = offerRepository;
        this.api = api;
    }

    public void Apply(Ticket ticket, Reward reward, int userId)
    {
        switch (reward.Type)
        {
            case RewardType.CashDiscount:
                this.AddCashDiscount(ticket, reward, userId);
                break;
            case RewardType.DiscountRate:
                this.AddDiscountRate(ticket, reward, userId);
                break;
            case RewardType.NamedDiscount:
                this.AddNamedDiscount(ticket, reward, userId);
                break;
            case RewardType.Offer:
                this.AddOffer(ticket, reward);
                break;
        }
    }

    public void Unapply(Ticket ticket, Reward reward, int userId)
    {
        switch (reward.Type)
        {
            case RewardType.CashDiscount:
                this.RemoveCashDiscount(ticket, reward, userId);
                break;
            case RewardType.DiscountRate:
                this.RemoveDiscountRate(ticket, reward, userId);
                break;
            case RewardType.NamedDiscount:
                this.RemoveNamedDiscount(ticket, reward, userId);
                break;
            case RewardType.Offer:
                this.RemoveOffer(ticket, reward);
                break;
        }
    }

    public void Submit(Invoice invoice)
    {
        if (invoice.HasLoyaltyInfo)
        {
            // Exceptions from the API propagate, so a rejected or failed submission returns before
            // LoyaltyInfoSubmitted is called.
            var result = this.api.Submit(invoice);
            invoice.LoyaltyInfoSubmitted(result.PrinterText);
        }
    }

    public static Maybe<Offer> GetValidOfferByCode(string code, IEnumerable<Offer> allOffers)
    {
        // The code comparison is ordinal and case-sensitive, and only offers for selected
        // customers or tickets qualify; the first match in enumeration order wins.
        return allOffers.FirstOrDefault(x => x.Code == code && x.ApplicationMode == OfferApplicationMode.SelectedCustomerOrTickets).ToMaybe();
    }

    public static Maybe<NamedDiscount> GetValidNamedDiscountByCode(string code, IEnumerable<NamedDiscount> allDiscounts)
    {
        // Same rule for discounts: only ticket-level named discounts with an exactly equal code
        // are returned.
        return allDiscounts.FirstOrDefault(x => x.Code == code && x.Type == NamedDiscountType.Ticket).ToMaybe();
    }

    private void RemoveOffer(Ticket ticket, Reward reward)
    {
        var originalOffers = ticket.Offers;
        var targetOffer = GetValidOfferByCode(reward.Code, this.offerRepository.FindAll());
        Check.Require(targetOffer != Maybe<Offer>.Empty, "No existe la oferta con el código {0}".F(reward.Code));
        // Except is a set difference, so every copy of the matching offer is removed, and any
        // other repeated offers collapse to one entry as judged by Offer's equality.
        targetOffer.Apply(offer => ticket.SetOffers(originalOffers.Except(offer.AsArray())));
    }

    private void RemoveNamedDiscount(Ticket ticket, Reward reward, int userId)
    {
        // Only clears when the ticket's named discount has this reward's code; a different named
        // discount is left in place.
        if (ticket.AppliedNamedDiscount.Code != reward.Code)
        {
            return;
        }

        var namedDiscount = ticket.AppliedNamedDiscount;
        // Clears the amount that matches the discount's mode: a cash discount resets the cash
        // amount, and any other mode resets the rate.
        if (namedDiscount.Mode == DiscountMode.Cash)
        {
            ticket.SetCashDiscount(0, userId);
        }
        else
        {
            ticket.SetDiscountRate(0, userId);
        }
    }

    private void RemoveDiscountRate(Ticket ticket, Reward reward, int userId)
    {
        // Exact comparison, so a rate that no longer equals the reward value is kept.
        if (ticket.DiscountRate == reward.Value)
        {
            ticket.SetDiscountRate(0, userId);
        }
    }

    private void RemoveCashDiscount(Ticket ticket, Reward reward, int userId)
    {
        // Uses less-or-equal because AddCashDiscount may cap the amount at the ticket net.
        // Example: a reward of 20 on a net of 15 applies 15; on removal 15 <= 20, so it is
        // cleared.
        if (ticket.CashDiscount <= reward.Value)
        {
            ticket.SetCashDiscount(0, userId);
        }
    }

    private void AddOffer(Ticket ticket, Reward reward)
    {
        var targetOffer = GetValidOfferByCode(reward.Code, this.offerRepository.FindAll());
        Check.Require(targetOffer != Maybe<Offer>.Empty, "No existe la oferta con el código {0}".F(reward.Code));
        // Appends without checking for duplicates, so applying the same offer reward twice lists
        // the offer twice.
        targetOffer.Apply(offer => ticket.SetOffers(ticket.Offers.ToList().Concat(offer.AsArray())));
    }

    private void AddNamedDiscount(Ticket ticket, Reward reward, int userId, int? authorizerId = null)
    {
        var namedDiscount = GetValidNamedDiscountByCode(reward.Code, this.discountRepository.FindAll());
        Check.Require(namedDiscount != Maybe<NamedDiscount>.Empty, "No existe un descuento con el código {0}".F(reward.Code));
        // Apply never passes authorizerId, so discounts set through this path always have a null
        // authorizer.
        namedDiscount.Apply(discount => ticket.SetNamedDiscount(discount, userId, authorizerId));
    }

    private void AddDiscountRate(Ticket ticket, Reward reward, int userId)
    {
        ticket.SetDiscountRate(reward.Value, userId);
    }

    private void AddCashDiscount(Ticket ticket, Reward reward, int userId)
    {
        // Caps the discount at the ticket's net amount. Example: a reward of 20 on a net of 15
        // sets 15, and a reward of 10 sets 10.
        var discountAmount = reward.Value > ticket.Amount.Net ? ticket.Amount.Net : reward.Value;
        ticket.SetCashDiscount(discountAmount, userId);
    }
}

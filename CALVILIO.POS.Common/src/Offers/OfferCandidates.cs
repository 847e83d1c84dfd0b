/*
 * Two candidate picks for an offer, with localization keys; MostExpensive is zero and is the
 * default.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Offers
{
    public enum OfferCandidates
    {
        [LocalizableDescription("ENUM_OFFER_CANDIDATES_MOST_EXPENSIVE")]
        MostExpensive = 0,

        [LocalizableDescription("ENUM_OFFER_CANDIDATES_CHEAPEST")]
        Cheapest = 1
    }
}

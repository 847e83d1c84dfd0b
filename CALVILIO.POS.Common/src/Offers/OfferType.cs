/*
 * Six offer kinds, each tagged with a localization key; DirectDiscount is zero and therefore the
 * default, and explicit numbering means adding a member anywhere in the list leaves the existing
 * values unchanged.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Offers
{
    public enum OfferType
    {
        [LocalizableDescription("ENUM_OFFER_TYPE_DIRECT_DISCOUNT")]
        DirectDiscount = 0,

        [LocalizableDescription("ENUM_OFFER_TYPE_BUY_ONE_GET_ONE_FREE")]
        BuyOneGetOneFree = 1,

        [LocalizableDescription("ENUM_OFFER_TYPE_SECOND_UNIT_DISCOUNT")]
        SecondUnitDiscount = 2,

        [LocalizableDescription("ENUM_OFFER_TYPE_TAKE_N_PAY_M")]
        TakeNPayM = 3,

        [LocalizableDescription("ENUM_OFFER_TYPE_CUSTOM")]
        Custom = 4,   
        
        [LocalizableDescription("ENUM_OFFER_TYPE_FIXED_PRICE")]
        FixedPrice = 5
    
    }
}

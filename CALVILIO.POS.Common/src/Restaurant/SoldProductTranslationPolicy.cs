/*
 * Decides how a sold product's price is handled on translation: update it, keep the original
 * price, or ask the user.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

public enum SoldProductTranslationPolicy
{
    [LocalizableDescription("ENUM_SOLD_PRODUCT_TRANSLATION_POLICY_UPDATE_PRICE")]
    UpdatePrice,
    
    [LocalizableDescription("ENUM_SOLD_PRODUCT_TRANSLATION_POLICY_KEEP_ORIGINAL_PRICE")]
    KeepOriginalPrice,

    [LocalizableDescription("ENUM_SOLD_PRODUCT_TRANSLATION_POLICY_ASK_USER")]
    AskUser
}

/*
 * Says whether a price change is a fixed currency amount or a percentage, with localized labels
 * for each.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

public enum PriceModificationType
{
    [LocalizableDescription("ENUM_PRICE_MODIFICATION_COIN_TYPE")]
    Coin,

    [LocalizableDescription("ENUM_PRICE_MODIFICATION_PERCENTAGE_TYPE")]
    Percentage,
}

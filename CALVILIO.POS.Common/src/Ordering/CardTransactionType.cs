/*
 * Five card transaction kinds, one per payment service or channel, with localization keys;
 * ClearOne is zero, so an unset value maps to it, and the two Adyen members stay distinct as three
 * and four.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Ordering
{
    public enum CardTransactionType
    {
        [LocalizableDescription("ENUM_CARD_TRANSACTION_TYPE_CLEARONE")]
        ClearOne = 0,

        [LocalizableDescription("ENUM_CARD_TRANSACTION_TYPE_REDSYS")]
        Redsys = 1,

        [LocalizableDescription("ENUM_CARD_TRANSACTION_TYPE_UNIVERSAL_PAY")]
        UniversalPay = 2,

        [LocalizableDescription("ENUM_CARD_TRANSACTION_TYPE_ADYEN_ECOMMERCE")]
        AdyenEcommerce = 3,

        [LocalizableDescription("ENUM_CARD_TRANSACTION_TYPE_ADYEN")]
        Adyen = 4
        
    }
}

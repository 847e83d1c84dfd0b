/*
 * Card fields of a payment response. The constructor fills every member with an empty string, an
 * empty array or a new SensitiveCardData, so a fresh instance has no null members.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common {
    using System;
    using global::System.Diagnostics.CodeAnalysis;

    public class CardData {

        [AllowNull]
        public String CardCountryCode;
        [AllowNull]
        public String[] EntryMode;
        [AllowNull]
        public String MaskedPan;
        [AllowNull]
        public String PaymentBrand;
        [AllowNull]
        public SensitiveCardData SensitiveCardData;

        public CardData() {

            CardCountryCode = "";
            EntryMode = [];
            MaskedPan = "";
            PaymentBrand = "";
            SensitiveCardData = new SensitiveCardData();
        }
    }
}

/*
 * Card data and instrument type of a payment, starting as a new CardData and an empty string.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common {
    using System;
    using global::System.Diagnostics.CodeAnalysis;

    public class PaymentInstrumentData {

        [AllowNull]
        public CardData CardData;
        [AllowNull]
        public String PaymentInstrumentType;

        public PaymentInstrumentData() {

            CardData = new CardData();
            PaymentInstrumentType = "";
        }
    }
}

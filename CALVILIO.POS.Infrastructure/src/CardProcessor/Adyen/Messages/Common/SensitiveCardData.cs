/*
 * Holds CardSeqNumb and ExpiryDate as strings, both starting empty rather than null.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common {
    using System;
    using global::System.Diagnostics.CodeAnalysis;

    public class SensitiveCardData {

        [AllowNull]
        public String CardSeqNumb;
        [AllowNull]
        public String ExpiryDate;

        public SensitiveCardData() {

            CardSeqNumb = "";
            ExpiryDate = "";
        }
    }
}

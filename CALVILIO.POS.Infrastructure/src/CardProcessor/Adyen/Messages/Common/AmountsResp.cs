/*
 * Authorized amount and currency of a payment response. A new instance holds zero and an empty
 * currency string.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common {
    using System;
    using global::System.Diagnostics.CodeAnalysis;

    public class AmountsResp {

        public decimal AuthorizedAmount;
        [AllowNull]
        public String Currency;

        public AmountsResp() {

            AuthorizedAmount = default;
            Currency = "";
        }
    }
}

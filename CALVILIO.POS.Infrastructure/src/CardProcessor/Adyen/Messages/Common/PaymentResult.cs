/*
 * Result block of a payment response. It groups the amounts, acquirer data, instrument data,
 * authentication methods and captured signature, and each is created up front so a fresh instance
 * has no null members.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common {
    using global::System.Diagnostics.CodeAnalysis;

    public class PaymentResult {

        [AllowNull]
        public AmountsResp AmountsResp;
        public bool OnlineFlag;
        [AllowNull]
        public PaymentAcquirerData PaymentAcquirerData;
        [AllowNull]
        public PaymentInstrumentData PaymentInstrumentData;
        /// <summary>
        /// AllowNull lets null be assigned here without nullable warnings, so the non-null defaults
        /// set below may not last.
        /// </summary>
        [AllowNull] 
        public string[] AuthenticationMethod;
        [AllowNull]
        public CapturedSignature CapturedSignature;
        public PaymentResult() {

            AmountsResp = new AmountsResp();
            OnlineFlag = false;
            PaymentAcquirerData = new PaymentAcquirerData();
            PaymentInstrumentData = new PaymentInstrumentData();
            AuthenticationMethod = [];
            CapturedSignature = new CapturedSignature();
        }
    }
}

/*
 * Acquirer identifiers and approval code of a payment. Every member starts non-null, including
 * AcquirerTransactionID as a new TransactionId, though AllowNull permits assigning null later.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common {
    using System;
    using global::System.Diagnostics.CodeAnalysis;

    public class PaymentAcquirerData {

        [AllowNull]
        public String AcquirerPOIID;
        [AllowNull]
        public TransactionId AcquirerTransactionID;
        [AllowNull]
        public String ApprovalCode;
        [AllowNull]
        public String MerchantID;
        
        public PaymentAcquirerData() {

            AcquirerPOIID = "";
            AcquirerTransactionID = new TransactionId();
            ApprovalCode = "";
            MerchantID = "";
        }
    }
}

/*
 * One receipt entry: a document qualifier string and its output content, both non-null after
 * construction.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common {
    using System;
    using global::System.Diagnostics.CodeAnalysis;

    public class PaymentReceiptItem {

        [AllowNull]
        public String DocumentQualifier;
        [AllowNull]
        public OutputContent OutputContent;

        public PaymentReceiptItem() {

            DocumentQualifier = "";
            OutputContent = new OutputContent();
        }
    }
}

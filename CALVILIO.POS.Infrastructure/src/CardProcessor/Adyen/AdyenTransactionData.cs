/*
 * Holds the details of an in-person card transaction as stored in the transaction's XML; the
 * in-person formatter prints its receipt items, contactless image and signature.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen
{
    public class AdyenTransactionData
    {
        public AdyenTransactionData()
        {
            PspReference = "";
            TenderReference = "";
            Amount = 0;
            TimeStamp = "";
            CardAlias = "";
            PinHasBeenIntroduced = false;
            Type = AdyenTransactionType.Sale;
            IsContactless = false;
            // An empty array instead of null lets the formatter iterate receipt items without a
            // null check.
            ReceiptItems = new PaymentReceiptItem[0];
            // A default Signature has no points, so IsValid is false and no signature section is
            // printed.
            Signature = new Signature();
        }

        public string PspReference { get; set; }
        /// <summary>
        /// Amount as an integer; the formatter shown here does not print it.
        /// </summary>
        public int Amount { get; set; }
        public string CardAlias { get; set; }
        public string TimeStamp { get; set; }
        public bool PinHasBeenIntroduced { get; set; }
        public AdyenTransactionType Type { get; set; }
        /// <summary>
        /// When true, the receipt begins with a fixed inline image.
        /// </summary>
        public bool IsContactless { get; set; }
        public PaymentReceiptItem[] ReceiptItems { get; set; }
        public Signature Signature { get; set; }
        public string TenderReference { get; set; }
    }
}

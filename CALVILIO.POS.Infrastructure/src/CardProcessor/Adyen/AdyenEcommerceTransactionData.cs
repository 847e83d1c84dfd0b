/*
 * Holds the details of an online card transaction as stored in the transaction's XML and printed
 * by the ecommerce formatter.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen
{
    public class AdyenEcommerceTransactionData
    {
        /// <summary>
        /// Every string starts empty and Type starts as Sale, so fields missing from the XML print
        /// as blanks instead of null.
        /// </summary>
        public AdyenEcommerceTransactionData()
        {
            Amount = 0;
            Currency = string.Empty;
            PspReference = string.Empty;
            Type = AdyenTransactionType.Sale;
            MerchantAccountCode = string.Empty;
            MerchantReference = string.Empty;
            PaymentMethod = string.Empty;
            Reason = string.Empty;
            EventDate = string.Empty;
            ExpiryDate = string.Empty;
            CardSummary = string.Empty;
            CardHolderName = string.Empty;
        }

        /// <summary>
        /// Amount in hundredths of the currency unit; the formatter divides it by 100 when
        /// printing.
        /// </summary>
        public int Amount { get; set; }
        public string Currency { get; set; }
        public string PspReference { get; set; }
        /// <summary>
        /// Selects the refund or sale heading on the printed receipt.
        /// </summary>
        public AdyenTransactionType Type { get; set; }
        public string MerchantAccountCode { get; set; }
        public string MerchantReference { get; set; }
        public string PaymentMethod { get; set; }
        public string Reason { get; set; }
        /// <summary>
        /// Dates are kept as plain strings and printed exactly as stored.
        /// </summary>
        public string EventDate { get; set; }
        public string ExpiryDate { get; set; }
        public string CardSummary { get; set; }
        public string CardHolderName { get; set; }
    }
}

/*
 * Carries the data reported for one SmartMenu card transaction: the amount, reference codes, event
 * code and date, merchant fields, payment method, reason, a Success flag and nested card details
 * in AdditionalData. EventDate is kept as text and is not parsed into a DateTime. The constructor
 * sets every string to empty and creates both nested objects, so a new instance has no null
 * members and Success stays false until a caller sets it.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class AdyenSmartMenuTransactionDataDTO
    {
        public AdyenSmartMenuTransactionDataDTO()
        {
            Amount = new AdyenSmartMenuTransactionDataAmountDTO();
            PspReference = "";
            EventCode = "";
            MerchantAccountCode = "";
            MerchantReference = "";
            PaymentMethod = "";
            Reason = "";
            Success = false;
            EventDate = "";
            AdditionalData = new AdyenSmartMenyTransactionAdditionalDataDTO();
        }
        public AdyenSmartMenuTransactionDataAmountDTO Amount { get; set; }
        public string PspReference { get; set; }
        public string EventCode { get; set; }
        public string EventDate { get; set; }
        public string MerchantAccountCode { get; set; }
        public string MerchantReference { get; set; }
        public string PaymentMethod { get; set; }
        public string Reason { get; set; }
        public bool Success { get; set; }
        public AdyenSmartMenyTransactionAdditionalDataDTO AdditionalData { get; set; }
    }

    /// <summary>
    /// Card details attached to the transaction: expiry date, card summary and holder name, all
    /// starting as empty strings.
    /// </summary>
    public class AdyenSmartMenyTransactionAdditionalDataDTO
    {
        public AdyenSmartMenyTransactionAdditionalDataDTO()
        {
            ExpiryDate = "";
            CardSummary = "";
            CardHolderName = "";
        }
        public string ExpiryDate { get; set; }
        public string CardSummary { get; set; }
        public string CardHolderName { get; set; }
    }
}

/*
 * Holds a payment notification read with Newtonsoft.Json. The JsonProperty attributes map the
 * camelCase wire keys onto these properties. The outer record carries the amount, reference
 * strings, event code, reason, a success flag and a nested block of card details. A key missing
 * from the JSON leaves its property at the default value.
 */
using Newtonsoft.Json;

namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class AdyenTransactionDataSMDTO
    {
        #region properties

        [JsonProperty("amount")]
        public AdyenTransactionDataAmountSMDTO Amount { get; set; }

        [JsonProperty("pspReference")]
        public string PspReference { get; set; }

        [JsonProperty("eventCode")]
        public string EventCode { get; set; }

        /// <summary>
        /// Kept as raw text; this type does no date parsing.
        /// </summary>
        [JsonProperty("eventDate")]
        public string EventDate { get; set; }

        [JsonProperty("merchantAccountCode")]
        public string MerchantAccountCode { get; set; }

        [JsonProperty("merchantReference")]
        public string MerchantReference { get; set; }

        [JsonProperty("paymentMethod")]
        public string PaymentMethod { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }

        /// <summary>
        /// Stays false when the key is absent, so a missing flag reads the same as a failure.
        /// </summary>
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("additionalData")]
        public AdyenAdditionalTransactionDataSMDTO AdditionalData { get; set; }

        #endregion
    }

    public class AdyenTransactionDataAmountSMDTO
    {
        #region properties

        [JsonProperty("value")]
        public int Value { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        #endregion
    }

    public class AdyenAdditionalTransactionDataSMDTO
    {
        #region properties

        [JsonProperty("expiryDate")]
        public string ExpiryDate { get; set; }

        [JsonProperty("cardSummary")]
        public string CardSummary { get; set; }

        [JsonProperty("cardHolderName")]
        public string CardHolderName { get; set; }

        #endregion
    }
}

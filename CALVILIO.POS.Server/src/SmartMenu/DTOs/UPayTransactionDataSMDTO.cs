/*
 * Holds a payment gateway callback read with Newtonsoft.Json. The JsonProperty attributes bind the
 * upper-case wire keys to these properties. Every top-level field, amount and date included, is a
 * string. Card and bank details arrive in a nested PARAMS object, also made of strings.
 */
using Newtonsoft.Json;

namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class UPayTransactionDataSMDTO
    {
        #region properties

        [JsonProperty("MERCHANT_IDENTIFIER")]
        public string MerchantIdentifier { get; set; }

        /// <summary>
        /// A string, not a number, so any arithmetic needs the caller to parse it first.
        /// </summary>
        [JsonProperty("PAYMENT_AMOUNT")]
        public string PaymentAmount { get; set; }

        [JsonProperty("MERCHANT_OPERATION")]
        public string MerchantOperation { get; set; }

        [JsonProperty("PAYMENT_OPERATION")]
        public string PaymentOperation { get; set; }

        [JsonProperty("PAYMENT_CHANNEL")]
        public string PaymentChannel { get; set; }

        [JsonProperty("PAYMENT_DATE")]
        public string PaymentDate { get; set; }

        [JsonProperty("PAYMENT_CODE")]
        public string PaymentCode { get; set; }

        [JsonProperty("SIGNATURE")]
        public string Signature { get; set; }

        [JsonProperty("CURRENCY")]
        public string Currency { get; set; }

        [JsonProperty("PARAMS")]
        public UPayTransactionParamsSMDTO Params { get; set; }

        #endregion
    }

    public class UPayTransactionParamsSMDTO
    {
        #region properties

        [JsonProperty("CARD_COUNTRY")]
        public string CardCountry { get; set; }

        [JsonProperty("BANK_OPERATION")]
        public string BankOperation { get; set; }

        [JsonProperty("PAYMENT_SECURE_REASON")]
        public string PaymentSecureReason { get; set; }

        [JsonProperty("RECURRENT")]
        public string Recurrent { get; set; }

        [JsonProperty("CARDHOLDER")]
        public string CardHolder { get; set; }

        [JsonProperty("PAYMENT_SECURE")]
        public string PaymentSecure { get; set; }

        /// <summary>
        /// The property uses the American spelling while the JSON key keeps AUTHORISATION_CODE.
        /// Changing the key string would stop this value from binding.
        /// </summary>
        [JsonProperty("AUTHORISATION_CODE")]
        public string AuthorizationCode { get; set; }
        
        [JsonProperty("CARD_TOKEN")]
        public string CardToken { get; set; }
        
        [JsonProperty("CARD_TYPE")]
        public string CardType { get; set; }
        
        /// <summary>
        /// Bound from EXPIRY_DATE even though the property is named ExpirationDate.
        /// </summary>
        [JsonProperty("EXPIRY_DATE")]
        public string ExpirationDate { get; set; }

        [JsonProperty("CARD_NUMBER")]
        public string CardNumber { get; set; }
        
        #endregion
    }
}

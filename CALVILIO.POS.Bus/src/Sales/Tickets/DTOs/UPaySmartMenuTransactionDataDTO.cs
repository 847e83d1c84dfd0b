/*
 * Carries the fields of a second SmartMenu card transaction format, and every field is text:
 * merchant identifier and operation, payment amount, operation, channel, date, code, a signature
 * and the currency, plus nested card parameters. The constructor sets every string to empty and
 * creates Params, so no member starts null.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class UPaySmartMenuTransactionDataDTO
    {
        public UPaySmartMenuTransactionDataDTO()
        {
            MerchantIdentifier = "";
            PaymentAmount = "";
            MerchantOperation = "";
            PaymentOperation = "";
            PaymentChannel = "";
            PaymentDate = "";
            PaymentCode = "";
            Signature = "";
            Currency = "";
            Params = new UPaySmartMenuTransactionDataParamsDataDTO();
        }
        public string MerchantIdentifier { get; set; }
        /// <summary>
        /// PaymentAmount is kept as a string, unlike the integer Value in the other format's
        /// amount, and no numeric conversion happens here.
        /// </summary>
        public string PaymentAmount { get; set; }
        public string MerchantOperation { get; set; }
        public string PaymentOperation { get; set; }
        public string PaymentChannel { get; set; }
        public string PaymentDate { get; set; }
        public string PaymentCode { get; set; }
        public string Signature { get; set; }
        public string Currency { get; set; }
        public UPaySmartMenuTransactionDataParamsDataDTO Params { get; set; }
    }

    /// <summary>
    /// Card and bank details of the transaction, such as card country, holder, token, type, expiry
    /// and number, all held as strings that start empty.
    /// </summary>
    public class UPaySmartMenuTransactionDataParamsDataDTO
    {
        public UPaySmartMenuTransactionDataParamsDataDTO()
        {
            CardCountry = "";
            BankOperation = "";
            PaymentSecureReason = "";
            Recurrent = "";
            CardHolder = "";
            PaymentSecure = "";
            AuthorizationCode = "";
            CardToken = "";
            CardType = "";
            ExpirationDate = "";
            CardNumber = "";

        }

        public string CardCountry { get; set; }
        public string BankOperation { get; set; }
        public string PaymentSecureReason { get; set; }
        public string Recurrent { get; set; }
        public string CardHolder { get; set; }
        public string PaymentSecure { get; set; }
        public string AuthorizationCode { get; set; }
        public string CardToken { get; set; }
        public string CardType { get; set; }
        public string ExpirationDate { get; set; }
        public string CardNumber { get; set; }
    }
}

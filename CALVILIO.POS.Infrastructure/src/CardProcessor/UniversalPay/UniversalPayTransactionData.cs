/*
 * Plain data holders for a UniversalPay transaction, as read from payment XML details by the print
 * formatter and the reference provider. Both constructors start every string empty and create the
 * nested Params object, so no member starts as null and Type starts at Sale.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.UniversalPay;

public class UniversalPayTransactionData
{
    public UniversalPayTransactionData()
    {
        this.MerchantIdentifier = "";
        // The formatter converts this text to a number and divides it by 100, so it must hold
        // digits when printed.
        this.PaymentAmount = "";
        this.MerchantOperation = "";
        this.PaymentOperation = "";
        this.PaymentChannel = "";
        this.PaymentDate = "";
        this.PaymentCode = "";
        this.Signature = "";
        this.Currency = "";
        // A transaction that never sets Type is printed as a sale.
        this.Type = UniversalPayTransactionType.Sale;
        // Pre-created so the formatter can read Params fields without a null check.
        this.Params = new UniversalPayTransactionParamsData();
    }

    public string MerchantIdentifier { get; set; }
    public string PaymentAmount { get; set; }
    public string MerchantOperation { get; set; }
    /// <summary>
    /// The reference provider returns this value as the transaction's reference.
    /// </summary>
    public string PaymentOperation { get; set; }
    public string PaymentChannel { get; set; }
    public string PaymentDate { get; set; }
    public string PaymentCode { get; set; }
    public string Signature { get; set; }
    public string Currency { get; set; }
    public UniversalPayTransactionType Type { get; set; }
    public UniversalPayTransactionParamsData Params { get; set; }
}

/// <summary>
/// Card and bank details; the formatter prints CardNumber, CardHolder, ExpirationDate and
/// BankOperation from here.
/// </summary>
public class UniversalPayTransactionParamsData
{
    public UniversalPayTransactionParamsData()
    {
        this.CardCountry = "";
        this.BankOperation = "";
        this.PaymentSecureReason = "";
        this.Recurrent = "";
        this.CardHolder = "";
        this.PaymentSecure = "";
        this.AuthorizationCode = "";
        this.CardToken = "";
        this.CardType = "";
        this.ExpirationDate = "";
        this.CardNumber = "";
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

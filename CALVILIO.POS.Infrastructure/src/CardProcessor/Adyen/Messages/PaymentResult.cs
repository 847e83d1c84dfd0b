/*
 * Models the outcome of a card payment: the authorised amount and currency, whether authorisation
 * went online, acquirer references, card details and how the cardholder was verified, including
 * any captured signature. Every constructor fills its nested objects and arrays with empty values.
 * A full tree therefore exists before any data is copied in, and paths such as
 * PaymentInstrumentData.CardData.MaskedPan can be read without null checks.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages
{
    public class PaymentResult
    {
        public AmountsResp AmountsResp;
        public bool OnlineFlag;
        public PaymentAcquirerData PaymentAcquirerData;
        public PaymentInstrumentData PaymentInstrumentData;
        /// <summary>
        /// This is an array because several verification methods can be listed. Like EntryMode, it
        /// defaults to empty rather than null.
        /// </summary>
        public string[] AuthenticationMethod;
        public CapturedSignature CapturedSignature;

        public PaymentResult()
        {
            AmountsResp = new AmountsResp();
            OnlineFlag = false;
            PaymentAcquirerData = new PaymentAcquirerData();
            PaymentInstrumentData = new PaymentInstrumentData();
            AuthenticationMethod = new string[0];
            CapturedSignature = new CapturedSignature();
        }
    }

    public class AmountsResp
    {
        /// <summary>
        /// Decimal keeps the currency amount exact. Zero is also the default, so an unset amount
        /// looks the same as a reported zero.
        /// </summary>
        public decimal AuthorizedAmount;
        public string Currency;

        public AmountsResp()
        {
            AuthorizedAmount = 0.0m;
            Currency = "";
        }
    }

    public class PaymentAcquirerData
    {
        public string AcquirerPOIID;
        /// <summary>
        /// Despite its name, this holds a Transaction object with both an identifier and a
        /// timestamp, not a bare ID string.
        /// </summary>
        public Common.Transaction AcquirerTransactionID;
        public string ApprovalCode;
        public string MerchantID;

        public PaymentAcquirerData()
        {
            AcquirerPOIID = "";
            AcquirerTransactionID = new Common.Transaction();
            ApprovalCode = "";
            MerchantID = "";
        }
    }

    public class PaymentInstrumentData
    {
        public CardData CardData;
        public string PaymentInstrumentType;

        public PaymentInstrumentData()
        {
            CardData = new CardData();
            PaymentInstrumentType = "";
        }
    }

    public class CardData
    {
        public string CardCountryCode;
        public string[] EntryMode;
        public string MaskedPan;
        public string PaymentBrand;
        public SensitiveCardData SensitiveCardData;

        public CardData()
        {
            CardCountryCode = "";
            EntryMode = new string[0];
            MaskedPan = "";
            PaymentBrand = "";
            SensitiveCardData = new SensitiveCardData();
        }
    }

    public class SensitiveCardData
    {
        /// <summary>
        /// These are kept as strings in whatever format the response supplies. Nothing here parses
        /// or checks them.
        /// </summary>
        public string CardSeqNumb;
        public string ExpiryDate;

        public SensitiveCardData()
        {
            CardSeqNumb = "";
            ExpiryDate = "";
        }
    }
}

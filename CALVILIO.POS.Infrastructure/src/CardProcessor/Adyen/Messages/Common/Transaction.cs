/*
 * Pairs a transaction identifier with its timestamp. Both are plain strings that default to empty.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common
{
    public class Transaction
    {
        public string TransactionID;
        public string TimeStamp;

        public Transaction()
        {
            TransactionID = string.Empty;
            TimeStamp = string.Empty;
        }
    }
}

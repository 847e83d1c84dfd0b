namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;


/// <summary>
/// Conceptual representation of a unique transaction sent from your POS system to another system, such as the acquirer; it will contain the remote transaction identification in a timestamped structure.
/// Parts present in SaleTransactionID, POITransactionID and AcquirerTransactionID
/// </summary>
public class TransactionId
{
    public string TransactionID;
    public string TimeStamp;

    public TransactionId()
    {
        TransactionID = string.Empty;
        TimeStamp = string.Empty;
    }
}

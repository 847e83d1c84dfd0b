/*
 * Terminal-side data of a response: its transaction ID and timestamp.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

public class POIData
{
    public TransactionId POITransactionID;

    public POIData()
    {
        POITransactionID = new TransactionId();
    }
}

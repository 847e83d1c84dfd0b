/*
 * Envelope and body for reversing an earlier transaction: the POIMessage header and a
 * ReversalRequest that names the original POI transaction by ID and timestamp and gives a reason.
 * AdyenMessageFactory.ReferencedRefund puts a PSP reference in the ID.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class ReferencedRefundRequest
{
    public ReferendedRefundSaleToPOIRequest SaleToPOIRequest;

    public ReferencedRefundRequest()
    {
        SaleToPOIRequest = new ReferendedRefundSaleToPOIRequest();
    }
}

public class ReferendedRefundSaleToPOIRequest : POIMessage
{
    public ReversalRequest ReversalRequest;

    public ReferendedRefundSaleToPOIRequest()
    {
        ReversalRequest = new ReversalRequest();
    }
}

public class ReversalRequest
{
    public OriginalPOITransaction OriginalPOITransaction;
    /// <summary>
    /// Has no default and starts null; ReferencedRefund sets it to "MerchantCancel".
    /// </summary>
    public string ReversalReason;

    public ReversalRequest()
    {
        OriginalPOITransaction = new OriginalPOITransaction();
    }
}

public class OriginalPOITransaction
{
    public POITransactionID POITransactionID;

    public OriginalPOITransaction()
    {
        POITransactionID = new POITransactionID();
    }
}

public class POITransactionID
{
    public string TransactionID;
    public string TimeStamp;

    public POITransactionID()
    {
        TransactionID = "";
        TimeStamp = "";
    }
}

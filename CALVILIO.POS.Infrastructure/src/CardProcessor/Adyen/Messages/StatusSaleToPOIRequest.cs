/*
 * Status query body: the POIMessage header and a TransactionStatusRequest naming the earlier
 * message, whether to reprint, and which document kinds to return. The defaults are no reprint, an
 * empty qualifier list and an empty reference; Status asks for a reprint of "CustomerReceipt".
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class StatusSaleToPOIRequest : POIMessage
{
    public TransactionStatusRequest TransactionStatusRequest;

    public StatusSaleToPOIRequest()
    {
        TransactionStatusRequest = new TransactionStatusRequest();
    }
}

public class TransactionStatusRequest
{
    public TransactionStatusRequest()
    {
        ReceiptReprintFlag = false;
        DocumentQualifier = Array.Empty<string>();
        MessageReference = new MessageReference();
    }

    public bool ReceiptReprintFlag { get; set; }

    public string[] DocumentQualifier { get; set; }

    public MessageReference MessageReference { get; set; }
}

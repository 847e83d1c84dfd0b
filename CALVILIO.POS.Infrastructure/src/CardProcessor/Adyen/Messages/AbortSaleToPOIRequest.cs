/*
 * Abort body: a POIMessage header plus an AbortRequest naming the reason and the MessageReference
 * of the message being aborted. The defaults are an empty reason and an empty reference.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class AbortSaleToPOIRequest : POIMessage
{
    public AbortRequest AbortRequest;

    public AbortSaleToPOIRequest()
    {
        AbortRequest = new AbortRequest();
    }
}

public class AbortRequest
{
    public string AbortReason;
    public MessageReference MessageReference;

    public AbortRequest()
    {
        AbortReason = "";
        MessageReference = new MessageReference();
    }
}

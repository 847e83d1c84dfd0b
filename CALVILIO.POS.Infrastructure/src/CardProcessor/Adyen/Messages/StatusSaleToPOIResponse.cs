/*
 * Status reply body: the POIMessage header, then the reference to the queried message, the status
 * result and a RepeatedMessageResponse. That repeated response is itself a POIMessage with its own
 * header, and it holds the earlier payment's TransactionResponse. The original outcome can
 * therefore be read at
 * TransactionStatusResponse.RepeatedMessageResponse.RepeatedResponseMessageBody.PaymentResponse.
 * Every level is created in a constructor, so that path is non-null on a default-built object.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class StatusSaleToPOIResponse : POIMessage
{
    public StatusResponseData TransactionStatusResponse;

    public StatusSaleToPOIResponse()
    {
        TransactionStatusResponse = new StatusResponseData();
    }
}

public class StatusResponseData
{
    public MessageReference MessageReference;
    public ResponseData Response;
    public RepeatedMessageResponse RepeatedMessageResponse;

    public StatusResponseData()
    {
        MessageReference = new MessageReference();
        Response = new ResponseData();
        RepeatedMessageResponse = new RepeatedMessageResponse();
    }
}

public class RepeatedMessageResponse : POIMessage
{
    public RepeatedResponseMessageBody RepeatedResponseMessageBody;

    public RepeatedMessageResponse()
    {
        RepeatedResponseMessageBody = new RepeatedResponseMessageBody();
    }
}

public class RepeatedResponseMessageBody
{
    public TransactionResponse PaymentResponse;

    public RepeatedResponseMessageBody()
    {
        PaymentResponse = new TransactionResponse();
    }
}

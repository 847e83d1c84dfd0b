/*
 * Body of a device event notification: the event name, its details, a timestamp and any rejected
 * message, kept as strings that start empty.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

public class EventNotification
{
    public string RejectedMessage;
    public string EventToNotify;
    public string TimeStamp;
    public string EventDetails;

    public EventNotification()
    {
        RejectedMessage = string.Empty;
        EventToNotify = string.Empty;
        TimeStamp = string.Empty;
        EventDetails = string.Empty;
    }
}

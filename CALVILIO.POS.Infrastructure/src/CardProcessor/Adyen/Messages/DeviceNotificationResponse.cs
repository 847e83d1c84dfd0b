/*
 * Notification message whose SaleToPOIRequest holds a DeviceNotificationHeader and an
 * EventNotification, both created empty. It does not derive from POIMessage; instead it carries
 * its own device-notification header field.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class DeviceNotificationResponse
{
    public NotificationSaleToPOIRequest SaleToPOIRequest;

    public DeviceNotificationResponse()
    {
        SaleToPOIRequest = new NotificationSaleToPOIRequest();
    }
}

public class NotificationSaleToPOIRequest
{
    public EventNotification EventNotification;
    public DeviceNotificationHeader MessageHeader;

    public NotificationSaleToPOIRequest()
    {
        EventNotification = new EventNotification();
        MessageHeader = new DeviceNotificationHeader();
    }
}

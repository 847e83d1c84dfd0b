/*
 * Generates an authentication token string for notifications.
 */
namespace CALVILIO.POS.Infrastructure.Messaging
{
    public interface INotificationAuthTokenGenerator
    {
        string Generate();
    }
}

namespace CALVILIO.POS.Infrastructure.Messaging
{
    /// <summary>
    /// Sends push notifications to users' registered devices.
    /// </summary>
    public interface IPushNotificationService
    {
        /// <summary>
        /// Registers a device for push notifications. Called by the APP
        /// </summary>
        void Register(string token, int userId);

        /// <summary>
        /// Unregisters a device from push notifications. Called by the APP
        /// </summary>
        void Unregister(string token);

        /// <summary>
        /// Sends a notification to a list of users
        /// </summary>
        void Push(int[] userIds, PushNotification notification);
    }
}

/*
 * Unregisters a push notification token without logging anyone out. It uses the same service and
 * token check as the logout handler but writes no audit event.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.Messages;

using CALVILIO.POS.Server.Handlers.Common;

using CALVILIO.POS.Infrastructure.Messaging;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Security
{
    public class UnresgisterTokenNotifcationHandler : AutoCommitMessageHandler<UnregisterNotificationTokenRequest>
    {
        private readonly IPushNotificationService notificationService;

        public UnresgisterTokenNotifcationHandler
        (
            IPushNotificationService notificationService
        
        )
        {
            
            this.notificationService = notificationService;
        }

        protected override AbstractMessage Process(UnregisterNotificationTokenRequest request)
        {
            // A null or empty token is ignored and an empty response is still returned, so the
            // call does nothing rather than failing.
            if (!string.IsNullOrEmpty(request.NotificationToken))
            {
                notificationService.Unregister(request.NotificationToken);
            }

            return new UnregisterNotificationTokenResponse();
        }
    }
}

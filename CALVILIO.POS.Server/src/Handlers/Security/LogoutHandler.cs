/*
 * Records a logout in the audit log. When the request carries a notification token, it also
 * unregisters that token from push notifications. The audit text names the user the sender
 * identifies.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Messaging;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

using static CALVILIO.POS.Server.Services.Audit;
using AuditEventType = CALVILIO.POS.Bus.Security.DTOs.AuditEventType;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Security
{
    public class LogoutHandler : AutoCommitMessageHandler<LogoutRequest>
    {
        private readonly IAuditEventDAO audit;
        private readonly IUserRepository repository;
        private readonly IPushNotificationService notificationService;

        public LogoutHandler
        (
            IAuditEventDAO audit,
            IUserRepository repository,
            IPushNotificationService notificationService
        )
        {
            this.audit = audit;
            this.repository = repository;
            this.notificationService = notificationService;
        }

        protected override AbstractMessage Process(LogoutRequest request)
        {
            // The sender must carry a UserId, since Value is read without a check.
            var user = repository.FindById(request.Sender.UserId.Value);

            // The audit event is built from the request, and its text names the user through
            // String(user).
            audit.Register(Event(AuditEventType.Logout, request).Text(Res.Msg.MSG_USER_LOGGED_OUT, String(user)));

            // A null or empty token skips unregistering. The audit entry has been written first
            // either way.
            if (!string.IsNullOrEmpty(request.NotificationToken))
            {
                notificationService.Unregister(request.NotificationToken);
            }

            return new LogoutResponse();
        }
    }
}

/*
 * Checks an audit query and reports problems as notification messages instead of throwing. The
 * name checks form a chain that reports only the first failure: empty name, then characters listed
 * by Path.GetInvalidFileNameChars, then a name already used by another stored query. The events
 * check is independent, so one response may hold two messages. A valid query yields an empty
 * array.
 */
using System.Linq;
using System.IO;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Handlers.Security
{
    public class ValidateAuditQueryHandler : AutoCommitMessageHandler<ValidateAuditQueryRequest>
    {
        private readonly IAuditQueryDAO dao;

        public ValidateAuditQueryHandler(IAuditQueryDAO dao)
        {
            this.dao = dao;
        }

        protected override AbstractMessage Process(ValidateAuditQueryRequest request)
        {
            return new ValidateAuditQueryResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = GetValidationMessages(request.Data)
                }
            };
        }

        private NotificationMessageDTO[] GetValidationMessages(AuditQueryDTO query)
        {
            var messages = new List<NotificationMessageDTO>();

            if (string.IsNullOrEmpty(query.Name))
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Res.Msg.MSG_AUDIT_QUERY_NAME_CANNOT_BE_EMPTY) });
            }
            else if (query.Name.ToCharArray().Intersect(Path.GetInvalidFileNameChars()).Any())
            {
                // The message lists every invalid character, joined by spaces.
                messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Res.Msg.MSG_AUDIT_QUERY_INVALID_CHARACTERS).FormatWith(string.Join(" ", Path.GetInvalidFileNameChars().Select(x => x.ToString()).ToArray())) });
            }
            else if (query.Name != query.OriginalName && dao.GetAll().Where(x => x.Name != query.OriginalName).Any(x => x.Name == query.Name))
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Res.Msg.MSG_AUDIT_QUERY_NAME_DUPLICATED) });
            }

            if (query.Events.Length == 0)
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Res.Msg.MSG_AT_LEAST_AUDIT_EVENT_MUST_BE_SELECTED) });
            }

            return messages.ToArray();
        }
    }
}

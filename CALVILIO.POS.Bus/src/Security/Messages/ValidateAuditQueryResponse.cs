/*
 * Reply to the audit query validation, built on the generic ValidateResponse base. The constructor
 * fills the overridden Notification with an empty NotificationDTO, so readers of a new instance
 * never get null.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using DTOs;
    using POS.Common;
    using SystemManagement.DTOs;
    using SystemManagement.Messages;

    [TypeScriptMessage]
    public class ValidateAuditQueryResponse : ValidateResponse<AuditQueryDTO>
    {
        public ValidateAuditQueryResponse()
        {
            Notification = new NotificationDTO();
        }

        public override NotificationDTO Notification { get; set; }
    }
}

/*
 * Response message carrying a single NotificationDTO, the same reply shape as the other validate
 * responses; the constructor creates Notification, so it is not null.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class ValidateAddinRoleResponse : PosMessages.AbstractMessage
    {
        public ValidateAddinRoleResponse()
        {
            // Default values
            Notification = new PosDTO.NotificationDTO();
        }

        public PosDTO.NotificationDTO Notification { get; set; }
    }
}

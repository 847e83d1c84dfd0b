/*
 * Response message holding one NotificationDTO, the reply shape it shares with the add-in role and
 * recipe validations; Notification starts as a new instance.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class ValidateSaleFormatResponse : PosMessages.AbstractMessage
    {
        public ValidateSaleFormatResponse()
        {
            // Default values
            Notification = new PosDTO.NotificationDTO();
        }

        public PosDTO.NotificationDTO Notification { get; set; }
    }
}

/*
 * Returns the outcome of validating RemovePosGroupFromMultipleWarehouses parameters as a
 * NotificationDTO. The constructor creates the NotificationDTO empty, so it is non-null from the
 * start.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class ValidateRemovePosGroupFromMultipleWarehousesResponse: AbstractMessage
    {
        public ValidateRemovePosGroupFromMultipleWarehousesResponse()
        {
            Notification = new NotificationDTO();
        }

        public NotificationDTO Notification { get; set; }
    }
}

/*
 * Validation response for a warehouse. The constructor sets Notification to a new NotificationDTO,
 * so it is non-null after construction.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class ValidateWarehouseResponse : ValidateResponse<WarehouseForEditionDTO>
    {
        public ValidateWarehouseResponse() { Notification = new NotificationDTO(); }

        public override NotificationDTO Notification { get; set; }
    }
}

/*
 * Bus reply to validating a color group. It overrides Notification to give it wire tag 1 and
 * starts it as an empty NotificationDTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class ValidateColorGroupResponse : ValidateResponse<ColorGroupForEditionDTO>
    {
        public ValidateColorGroupResponse()
        {
            Notification = new NotificationDTO();
        }

        [ProtoMember(1)]
        public override NotificationDTO Notification { get; set; }
    }
}

/*
 * Reply to an EPL label check. The outcome is a notification in the overridden Notification, which
 * has wire tag 1 and is non-null by default.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class ValidateEplLabelResponse : ValidateResponse<EplLabelForEditionDTO>
    {
        public ValidateEplLabelResponse()
        {
            Notification = new NotificationDTO();
        }

        [ProtoMember(1)]
        public override NotificationDTO Notification { get; set; }
    }
};

/*
 * Bus reply to creating an action display profile. It overrides Data to give it wire tag 1 and
 * starts it as an empty DTO rather than null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class CreateActionDisplayProfileResponse : CreateResponse<ActionDisplayProfileForEditionDTO>
    {
        public CreateActionDisplayProfileResponse()
        {
            Data = new ActionDisplayProfileForEditionDTO();
        }

        [ProtoMember(1)]
        public override ActionDisplayProfileForEditionDTO Data { get; set; }
    }
}

/*
 * Bus reply to creating a size group. It overrides Data to give it wire tag 1 and starts it as an
 * empty DTO rather than null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class CreateSizeGroupResponse : CreateResponse<SizeGroupForEditionDTO>
    {
        public CreateSizeGroupResponse()
        {
            Data = new SizeGroupForEditionDTO();
        }

        [ProtoMember(1)]
        public override SizeGroupForEditionDTO Data { get; set; }
    }
}

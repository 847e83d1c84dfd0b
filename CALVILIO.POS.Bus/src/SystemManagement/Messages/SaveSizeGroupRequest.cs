/*
 * Bus request to save a size group. It overrides Data to give it wire tag 1 and starts it as an
 * empty DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class SaveSizeGroupRequest : SaveRequest<SizeGroupForEditionDTO>
    {
        public SaveSizeGroupRequest()
        {
            Data = new SizeGroupForEditionDTO();
        }

        [ProtoMember(1)]
        public override SizeGroupForEditionDTO Data { get; set; }
    }
}

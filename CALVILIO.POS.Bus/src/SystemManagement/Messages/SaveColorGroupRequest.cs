/*
 * Bus request to save a color group. It overrides Data to give it wire tag 1 and starts it as an
 * empty DTO rather than null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class SaveColorGroupRequest : SaveRequest<ColorGroupForEditionDTO>
    {
        public SaveColorGroupRequest()
        {
            Data = new ColorGroupForEditionDTO();
        }

        [ProtoMember(1)]
        public override ColorGroupForEditionDTO Data { get; set; }
    }
}

/*
 * Bus reply listing color groups. It overrides All to give it wire tag 1 and starts it as an empty
 * array rather than null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class GetAllColorGroupsResponse : GetAllResponse<ColorGroupInListDTO>
    {
        public GetAllColorGroupsResponse()
        {
            All = new ColorGroupInListDTO[0];
        }

        [ProtoMember(1)]
        public override ColorGroupInListDTO[] All { get; set; }
    }
}

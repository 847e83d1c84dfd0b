/*
 * Bus reply listing size groups. It overrides All to give it wire tag 1 and starts it as an empty
 * array.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class GetAllSizeGroupsResponse : GetAllResponse<SizeGroupInListDTO>
    {
        public GetAllSizeGroupsResponse()
        {
            All = new SizeGroupInListDTO[0];
        }

        [ProtoMember(1)]
        public override SizeGroupInListDTO[] All { get; set; }
    }
}

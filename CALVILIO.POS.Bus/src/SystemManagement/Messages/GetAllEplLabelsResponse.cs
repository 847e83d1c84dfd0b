/*
 * Reply listing every EPL label. The overridden All has wire tag 1 and starts as an empty array
 * rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class GetAllEplLabelsResponse : GetAllResponse<EplLabelInListDTO>
    {
        public GetAllEplLabelsResponse()
        {
            All = new EplLabelInListDTO[] { };
        }

        [ProtoMember(1)]
        public override EplLabelInListDTO[] All { get; set; }
    }
};

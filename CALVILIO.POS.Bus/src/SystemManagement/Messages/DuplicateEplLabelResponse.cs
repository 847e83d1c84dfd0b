/*
 * Reply carrying the duplicated EPL label for editing. Data is overridden to get wire tag 1 and
 * starts as an empty label.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class DuplicateEplLabelResponse : DuplicateResponse<EplLabelForEditionDTO>
    {
        public DuplicateEplLabelResponse()
        {
            Data = new EplLabelForEditionDTO();
        }

        [ProtoMember(1)]
        public override EplLabelForEditionDTO Data { get; set; }
    }
};

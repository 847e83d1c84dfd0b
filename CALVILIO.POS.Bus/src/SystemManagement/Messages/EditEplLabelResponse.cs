/*
 * Reply carrying the EPL label to edit, in the overridden Data with wire tag 1, empty rather than
 * null by default.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;


using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class EditEplLabelResponse : EditResponse<EplLabelForEditionDTO>
    {
        public EditEplLabelResponse()
        {
            Data = new EplLabelForEditionDTO();
        }

        [ProtoMember(1)]
        public override EplLabelForEditionDTO Data { get; set; }
    }
};

/*
 * Request to open the EPL label with the given Id for editing. The overridden Id carries wire tag
 * 1.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class EditEplLabelRequest : EditRequest<EplLabelForEditionDTO>
    {
        public EditEplLabelRequest()
        {
            Id = 0;
        }

        [ProtoMember(1)]
        public override int Id { get; set; }
    }
};

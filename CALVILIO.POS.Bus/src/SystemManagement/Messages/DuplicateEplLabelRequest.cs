/*
 * Request to duplicate the EPL label with the given Id. It overrides the base Id to give it wire
 * tag 1.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class DuplicateEplLabelRequest : DuplicateRequest<EplLabelForEditionDTO>
    {
        public DuplicateEplLabelRequest()
        {
            Id = 0;
        }

        [ProtoMember(1)]
        public override int Id { get; set; }
    }
};

/*
 * Bus request to edit a color group by id. It overrides Id to give it wire tag 1, defaulting to
 * zero.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class EditColorGroupRequest : EditRequest<ColorGroupForEditionDTO>
    {
        public EditColorGroupRequest()
        {
            Id = 0;
        }

        [ProtoMember(1)]
        public override int Id { get; set; }
    }
}

/*
 * Editable form of a color group sent over the bus: an id, a name and its color values. Values
 * starts as an empty array rather than null.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [ProtoContract]
    public class ColorGroupForEditionDTO : IWithIdentity
    {
        public ColorGroupForEditionDTO()
        {
            Id = 0;
            Name = "";
            Values = new ColorDTO[0];
        }

        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public ColorDTO[] Values { get; set; }
    }
}

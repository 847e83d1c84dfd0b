using CALVILIO.Common;
using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// List row for an EPL label, with the same tags as the first members of EplLabelForEditionDTO.
    /// </summary>
    [ProtoContract]
    public class EplLabelInListDTO : IWithIdentity
    {
        public EplLabelInListDTO()
        {
            Id = 0;
            Name = "";
        }

        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }
    }
}

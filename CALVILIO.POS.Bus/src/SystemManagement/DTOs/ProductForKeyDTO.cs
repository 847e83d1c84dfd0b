/*
 * Product reference sent over the bus with its id, name and family name; the strings start empty
 * rather than null.
 */
using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [ProtoContract]
    public class ProductForKeyDTO
    {
        public ProductForKeyDTO()
        {
            Id = 0;
            Name = "";
            FamilyName = "";
        }

        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string FamilyName { get; set; }
    }
}

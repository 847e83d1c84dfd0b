/*
 * List-row form of a color group with an id, name and summary text. It uses value equality over
 * all three members, with a hash built from the same three.
 */
using CALVILIO.Common;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [ProtoContract]
    public class ColorGroupInListDTO : IWithIdentity
    {
        public ColorGroupInListDTO()
        {
            Id = 0;
            Name = "";
            GroupSummary = "";
        }

        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string GroupSummary { get; set; }

        /// <summary>
        /// Equal only when Id, Name and GroupSummary all match. The static object.Equals calls make
        /// two null names, or two null summaries, count as equal.
        /// </summary>
        public bool Equals(ColorGroupInListDTO other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other.Id == Id
                   && Equals(other.Name, Name)
                   && Equals(other.GroupSummary, GroupSummary);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Compares against the exact type, so a subclass instance is never equal to a
            // ColorGroupInListDTO.
            if (obj.GetType() != typeof(ColorGroupInListDTO))
            {
                return false;
            }

            return Equals((ColorGroupInListDTO)obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiply-and-xor wrap on overflow instead of throwing. For
            // example, Id 2 with null Name and GroupSummary gives 2, then 794, then 315218.
            unchecked
            {
                var result = Id;
                result = (result * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                result = (result * 397) ^ (GroupSummary != null ? GroupSummary.GetHashCode() : 0);
                return result;
            }
        }
    }
}

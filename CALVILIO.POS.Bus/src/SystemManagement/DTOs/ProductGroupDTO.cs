/*
 * Describes a product group by id, name, ProductGroupType and a list of string tags, and gives it
 * value equality. Two groups are equal when Id, Name and Type match and their tags hold the same
 * items in the same order. The hash is built from the same members so that it agrees with this
 * equality.
 */
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class ProductGroupDTO
    {
        #region Constructors
        public ProductGroupDTO()
        {
            Id = 0;
            Name = "";
            Type = ProductGroupType.Family;
            Tags = System.Array.Empty<string>();
        }
        #endregion

        #region Properties
        public int Id { get; set; }
        public string Name { get; set; }
        public ProductGroupType Type { get; set; }
        public string[] Tags { get; set; }
        #endregion

        /// <summary>
        /// There is no null check on other because the only call comes from Equals(object), which
        /// rejects null first. Tags match when both refer to the same array, which includes both
        /// being null, or when both are non-null and SequenceEqual finds the same items in the same
        /// order.
        /// </summary>
        protected bool Equals(ProductGroupDTO other)
        {
            return Id == other.Id 
                   && Name == other.Name 
                   && Type == other.Type 
                   && (ReferenceEquals(Tags, other.Tags)
                       || (Tags != null && other.Tags != null && System.Linq.Enumerable.SequenceEqual(Tags, other.Tags)));
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so a subclass instance never equals a
            // ProductGroupDTO.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((ProductGroupDTO) obj);
        }

        /// <summary>
        /// Tags are folded in order with the same 397 multiplier, so equal sequences give equal
        /// hashes. Example: Id 1 with a null Name gives 1, then 1*397 ^ 0 = 397, before Type and
        /// the tags are mixed in. Overflow wraps around because of unchecked.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = Id;
                hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (int) Type;
                if (Tags != null)
                    foreach (var tag in Tags)
                        hashCode = (hashCode*397) ^ (tag != null ? tag.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}

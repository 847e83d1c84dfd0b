/*
 * Holds the editable settings of an addin role: name, style, Min and Max bounds, preparation type,
 * addition mode and its addins. Equality compares every field, and it compares the addins element
 * by element in order. The hash code mixes the same fields, but for the addins it uses only their
 * count.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class AddinRoleForEditionDTO
    {
        public AddinRoleForEditionDTO()
        {
            Id = 0;
            Name = new TranslatableStringDTO();
            Style = new StyleForEditionDTO();
            Min = 0;
            Max = 1;
            UsePreparationType = UsePreparationType.FromMain;
            Addins = new SaleFormatInListDTO[0];
            AdditionMode = AddinRoleAdditionMode.UseSameAddinForAll;
        }

        public int Id { get; set; }
        public TranslatableStringDTO Name { get; set; }
        public StyleForEditionDTO Style { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public UsePreparationType UsePreparationType { get; set; }
        public AddinRoleAdditionMode AdditionMode { get; set; }
        public SaleFormatInListDTO[] Addins { get; set; }

        /// <summary>
        /// Addins match when both are the same array, or when both are non-null and SequenceEqual
        /// in order using each element's own Equals, so a null array equals only another null. A
        /// null argument throws here, so the object override filters null out first.
        /// </summary>
        protected bool Equals(AddinRoleForEditionDTO other)
        {
            return Id == other.Id && Equals(Name, other.Name) && Min == other.Min && Equals(Style, other.Style) && Max == other.Max && UsePreparationType == other.UsePreparationType && AdditionMode == other.AdditionMode && (ReferenceEquals(Addins, other.Addins) || Addins != null && other.Addins != null && Addins.SequenceEqual(other.Addins));
        }
        /// <summary>
        /// Accepts only objects of exactly this runtime type, so an instance of a subclass never
        /// equals a base instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((AddinRoleForEditionDTO)obj);
        }

        /// <summary>
        /// Multiplies by 397 and XORs each field in turn, and the multiplication wraps on overflow
        /// inside unchecked. Addins add only their length, so two roles whose addins differ only in
        /// content get the same hash, which stays consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Min;
                hashCode = (hashCode * 397) ^ (Style != null ? Style.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Max;
                hashCode = (hashCode * 397) ^ (int)UsePreparationType;
                hashCode = (hashCode * 397) ^ (int)AdditionMode;
                hashCode = (hashCode * 397) ^ (Addins != null ? Addins.Length : 0);
                return hashCode;
            }
        }
    }
}

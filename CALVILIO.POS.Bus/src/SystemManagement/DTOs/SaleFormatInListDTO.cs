/*
 * Holds one sale format row with its product, family and category summary, compared by value over
 * all six properties. The private typed Equals does the field work behind the public object
 * override, and GetHashCode mixes the same six fields.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SaleFormatInListDTO
    {
        public SaleFormatInListDTO()
        {
            Id = 0;
            Name = "";
            ProductId = 0;
            ProductName = "";
            FamilyName = "";
            CategorySummary = "";
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public string FamilyName { get; set; }
        public string CategorySummary { get; set; }


        private bool Equals(SaleFormatInListDTO other)
        {
            return Id == other.Id && Name == other.Name && ProductId == other.ProductId && ProductName == other.ProductName && FamilyName == other.FamilyName && CategorySummary == other.CategorySummary;
        }

        public override bool Equals(object obj)
        {
            // obj is typed object, so == here is a reference test against null.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((SaleFormatInListDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // For Id 1 with ProductId 0 and every string null, the value is 397 after the Name
                // step and 157609 after the ProductId step; unchecked lets larger values wrap.
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ProductId;
                hashCode = (hashCode * 397) ^ (ProductName != null ? ProductName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (FamilyName != null ? FamilyName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (CategorySummary != null ? CategorySummary.GetHashCode() : 0);
                return hashCode;
            }
        }
    }

}

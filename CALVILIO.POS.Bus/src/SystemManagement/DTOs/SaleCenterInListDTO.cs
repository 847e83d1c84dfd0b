/*
 * Holds one sale center row for a list, with value equality over all nine properties. Equals
 * compares every field, using ordinal string comparison, and GetHashCode mixes the same fields, so
 * rows with equal fields get equal hashes. FullName is not set by the constructor and starts null;
 * both methods handle null strings. Because the properties are settable, changing one while the
 * instance sits in a hash set or as a dictionary key leaves it filed under its old hash.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SaleCenterInListDTO : IWithIdentity
    {
        public SaleCenterInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            PriceList = string.Empty;
            PriceListType = TicketType.VatIncluded;
            GroupsSummary = "";
            WorkplaceId = 0;
            WorkplaceName = "";
            Priority = 0;
        }

        public int        Id               { get; set; }
        public string     Name             { get; set; }
        public TicketType PriceListType    { get; set; }
        public string     GroupsSummary    { get; set; }
        public int        WorkplaceId      { get; set; }
        public string     WorkplaceName    { get; set; }
        public string     PriceList        { get; set; }
        public string     FullName         { get; set; }
        public int        Priority         { get; set; }

        protected bool Equals(SaleCenterInListDTO other)
        {
            return Id == other.Id && string.Equals(Name, other.Name) && PriceListType == other.PriceListType && string.Equals(GroupsSummary, other.GroupsSummary) && WorkplaceId == other.WorkplaceId && string.Equals(WorkplaceName, other.WorkplaceName) && string.Equals(PriceList, other.PriceList) && string.Equals(FullName, other.FullName) && Priority == other.Priority;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact-type test means an instance of a derived type never equals a base
            // instance, even with equal fields.
            if (obj.GetType() != GetType()) return false;
            return Equals((SaleCenterInListDTO) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies by 397 and XORs in the next field inside unchecked, so
                // overflow wraps instead of throwing; for Id 2 and a null Name the value after the
                // second step is 794.
                var hashCode = Id;
                hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (int) PriceListType;
                hashCode = (hashCode*397) ^ (GroupsSummary != null ? GroupsSummary.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ WorkplaceId;
                hashCode = (hashCode*397) ^ (WorkplaceName != null ? WorkplaceName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (PriceList != null ? PriceList.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (FullName != null ? FullName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Priority;
                return hashCode;
            }
        }
    }
}

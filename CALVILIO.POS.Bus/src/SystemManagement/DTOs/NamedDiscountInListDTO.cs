/*
 * List row for a named discount with value equality. Two rows are equal when all seven properties
 * match, and the hash code mixes those same properties, so rows can be compared or used as keys in
 * sets and dictionaries.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Restaurant;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class NamedDiscountInListDTO : IWithIdentity
    {
        public NamedDiscountInListDTO()
        {
            Id = 0;
            Name = "";
            PercentageOrCash = 0.00m;
            Type = NamedDiscountType.Ticket;
            Mode = DiscountMode.Rate;
            GroupsSummary = string.Empty;
            WorkplacesSummary = string.Empty;
        }
        public int Id { get; set; }
        public string Name { get; set; }
        public decimal PercentageOrCash { get; set; }
        public NamedDiscountType Type { get; set; }
        public DiscountMode Mode { get; set; }
        public string GroupsSummary { get; set; }
        public string WorkplacesSummary { get; set; }

        protected bool Equals(NamedDiscountInListDTO other)
        {
            // Strings use the static string.Equals, so two null names count as equal. The decimal
            // is compared by value, so 5.0m equals 5.00m.
            return Id == other.Id && string.Equals(Name, other.Name) && PercentageOrCash == other.PercentageOrCash && Type == other.Type && Mode == other.Mode && string.Equals(GroupsSummary, other.GroupsSummary) && string.Equals(WorkplacesSummary, other.WorkplacesSummary);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // This is an exact type check, so an instance of a derived class never equals a base
            // instance even when every field matches.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((NamedDiscountInListDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies the running hash by 397 and XORs in the next field, and
                // unchecked lets overflow wrap. For example, Id 2 with a null Name gives 2*397 ^ 0
                // = 794 after the second step.
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ PercentageOrCash.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)Type;
                hashCode = (hashCode * 397) ^ (int)Mode;
                hashCode = (hashCode * 397) ^ (GroupsSummary != null ? GroupsSummary.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (WorkplacesSummary != null ? WorkplacesSummary.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}

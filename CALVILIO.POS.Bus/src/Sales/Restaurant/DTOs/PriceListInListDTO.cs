/*
 * A price list row for listing, with value equality over all five properties and a hash built from
 * the same properties, so equal rows hash alike and can serve as dictionary or set keys.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Restaurant;
using System;
using System.Diagnostics.CodeAnalysis;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class PriceListInListDTO : IWithIdentity
    {
        public PriceListInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            TicketType = default(TicketType);
            GroupsSummary = "";
            WorkplacesSummary = "";
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public TicketType TicketType { get; set; }

        public string GroupsSummary { get; set; }
        public string WorkplacesSummary { get; set; }

        /// <summary>
        /// Compares Id, Name, TicketType and both summaries; string.Equals is ordinal and treats
        /// two nulls as equal, which matches the hash giving every null string 0.
        /// </summary>
        protected bool Equals(PriceListInListDTO other)
        {
            return Id == other.Id && string.Equals(Name, other.Name) && TicketType == other.TicketType && string.Equals(GroupsSummary, other.GroupsSummary) &&
                   string.Equals(WorkplacesSummary, other.WorkplacesSummary);
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires an exact runtime type match, so an instance of a derived class never equals
            // a PriceListInListDTO, even with identical values.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((PriceListInListDTO) obj);
        }

        public override int GetHashCode()
        {
            // Multiplies the running value by 397 and XORs in the next property, with null strings
            // adding 0; for Id 1 and a null Name the first two steps give (1*397 ^ 0)*397 =
            // 157609.
            return (((((Id * 397) ^ (Name != null ? Name.GetHashCode() : 0)) * 397) ^ (int) TicketType) * 397 ^ (GroupsSummary != null ? GroupsSummary.GetHashCode() : 0)) * 397 ^
                   (WorkplacesSummary != null ? WorkplacesSummary.GetHashCode() : 0);
        }
    }
}

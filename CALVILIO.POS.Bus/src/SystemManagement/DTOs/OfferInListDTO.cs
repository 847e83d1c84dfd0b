/*
 * List row for an offer with value equality over its ten properties, plus a hash code built from
 * the same properties so equal rows hash alike. A new row covers the widest possible date range,
 * MinValue to MaxValue, as a direct discount over all tickets.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Offers;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class OfferInListDTO : IWithIdentity
    {
        public OfferInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            Code = string.Empty;
            From = DateTime.MinValue;
            To = DateTime.MaxValue;
            Type = OfferType.DirectDiscount;
            ScheduleDescription = string.Empty;
            ApplicationMode = OfferApplicationMode.AllTickets;
            GroupsSummary = "";
            WorkplacesSummary = "";
        }
        public int Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public OfferType Type { get; set; }
        public string ScheduleDescription { get; set; }
        public OfferApplicationMode ApplicationMode { get; set; }
        public string GroupsSummary { get; set; }
        public string WorkplacesSummary { get; set; }

        protected bool Equals(OfferInListDTO other)
        {
            // Dates use DateTime.Equals, which compares ticks only, so two dates that differ only
            // in Kind count as equal. Strings use the static string.Equals, which treats two nulls
            // as equal.
            return Id == other.Id && string.Equals(Name, other.Name) && string.Equals(Code, other.Code) && From.Equals(other.From) && To.Equals(other.To) && Type == other.Type && string.Equals(ScheduleDescription, other.ScheduleDescription) && ApplicationMode == other.ApplicationMode && string.Equals(GroupsSummary, other.GroupsSummary) && string.Equals(WorkplacesSummary, other.WorkplacesSummary);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires exactly the same runtime type, so a subclass instance never equals an
            // OfferInListDTO.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((OfferInListDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Seeds the hash with Id, then for each field multiplies by 397 and XORs in that
                // field's hash. Enums are cast to int, null strings count as 0, and unchecked lets
                // the product wrap. For example, Id 1 with a null Name and a null Code gives 1*397
                // = 397, then 397*397 = 157609 before the dates are mixed in.
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Code != null ? Code.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ From.GetHashCode();
                hashCode = (hashCode * 397) ^ To.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)Type;
                hashCode = (hashCode * 397) ^ (ScheduleDescription != null ? ScheduleDescription.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)ApplicationMode;
                hashCode = (hashCode * 397) ^ (GroupsSummary != null ? GroupsSummary.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (WorkplacesSummary != null ? WorkplacesSummary.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}

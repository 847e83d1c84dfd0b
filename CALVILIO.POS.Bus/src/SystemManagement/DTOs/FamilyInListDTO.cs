/*
 * Row for a family in a list, carrying the names and ids of its major group and parent family,
 * display flags, print order and two summary strings. Equality and hashing both cover all eleven
 * properties, so a change to any of these values makes two instances unequal.
 */
using System;
using CALVILIO.Common;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class FamilyInListDTO : IWithIdentity, IProductGroupDTO
    {
        public FamilyInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            MajorGroup = string.Empty;
            MajorGroupId = 0;
            ParentFamilyId = 0;
            ParentFamily = string.Empty;
            ShowInPos = false;
            ShowInMenuConfiguration = false;
            InvoicePrintOrder = 0;
            GroupsSummary = "";
            WorkplacesSummary = "";
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public int MajorGroupId { get; set; }

        public string MajorGroup { get; set; }

        public int ParentFamilyId { get; set; }

        public string ParentFamily { get; set; }

        public bool ShowInPos { get; set; }

        public bool ShowInMenuConfiguration { get; set; }

        public int InvoicePrintOrder { get; set; }
        
        public string GroupsSummary { get; set; }

        public string WorkplacesSummary { get; set; }

        /// <summary>
        /// Assumes other is not null; Equals(object) checks for null and for the type first.
        /// string.Equals treats two nulls as equal.
        /// </summary>
        protected bool Equals(FamilyInListDTO other)
        {
            return Id == other.Id &&
                   string.Equals(Name, other.Name) &&
                   MajorGroupId == other.MajorGroupId &&
                   string.Equals(MajorGroup, other.MajorGroup) &&
                   ParentFamilyId == other.ParentFamilyId &&
                   string.Equals(ParentFamily, other.ParentFamily) &&
                   ShowInPos.Equals(other.ShowInPos) &&
                   ShowInMenuConfiguration.Equals(other.ShowInMenuConfiguration) && 
                   InvoicePrintOrder == other.InvoicePrintOrder &&
                   string.Equals(GroupsSummary, other.GroupsSummary) &&
                   string.Equals(WorkplacesSummary, other.WorkplacesSummary);

        }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Compares runtime types, so two instances of the same derived type can be equal, but
            // a base instance and a derived instance never are.
            if (obj.GetType() != this.GetType())
                return false;

            return Equals((FamilyInListDTO) obj);
        }

        /// <summary>
        /// Folds each property in turn: multiply the running value by 397, then XOR in the next
        /// one. Int properties are used directly and null strings count as 0. Example: Id 2, a null
        /// Name and MajorGroupId 3 give (2 * 397) ^ 0 = 794, then (794 * 397) ^ 3 = 315218 ^ 3 =
        /// 315217. unchecked lets the products wrap on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ MajorGroupId;
                hashCode = (hashCode * 397) ^ (MajorGroup != null ? MajorGroup.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ParentFamilyId;
                hashCode = (hashCode * 397) ^ (ParentFamily != null ? ParentFamily.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ShowInPos.GetHashCode();
                hashCode = (hashCode * 397) ^ ShowInMenuConfiguration.GetHashCode();
                hashCode = (hashCode * 397) ^ InvoicePrintOrder;
                hashCode = (hashCode * 397) ^ (GroupsSummary != null ? GroupsSummary.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (WorkplacesSummary != null ? WorkplacesSummary.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}

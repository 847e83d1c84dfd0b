using CALVILIO.Common;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// Category row for list screens, with value equality so lists can match equal rows from
    /// different instances.
    /// </summary>
    public class CategoryInListDTO : IWithIdentity, IProductGroupDTO
    {
        public CategoryInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            ShowInPos = false;
            ShowInMenuConfiguration = false;
            GroupsSummary = "";
            WorkplacesSummary = "";
            TagsSummary = string.Empty;
            ParentCategoryId = 0;
            ParentCategory = String.Empty;
            // Tags starts as an empty array while the summaries start as empty strings, so no
            // member is null on a new instance.
            Tags = new string[0];
        }

        /// <summary>
        /// Category Identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Category Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Indicates if it appears on the salable products screen of the POS.
        /// </summary>
        /// <value>A boolean.</value>
        public bool ShowInPos { get; set; }

        /// <summary>
        /// Indicates whether it appears within the start menu of a point of sale.
        /// </summary>
        /// <value>True or false.</value>
        public bool ShowInMenuConfiguration { get; set; }

        /// <summary>
        /// PosGroup where the category is applicable.
        /// </summary>
        public string GroupsSummary { get; set; }

        /// <summary>
        /// Workplace where the category is applicable.
        /// </summary>
        public string WorkplacesSummary { get; set; }

        /// <summary>
        /// Tags where the category is included.
        /// </summary>
        public string TagsSummary { get; set; }

        /// <summary>
        /// Category Id of the parent category.
        /// </summary>
        public int ParentCategoryId { get; set; }

        /// <summary>
        /// Name of the parent category.
        /// </summary>
        public string ParentCategory { get; set; }

        /// <summary>
        /// Tags of the category.
        /// </summary>
        public String[] Tags { get; set; }

        /// <summary>
        /// Equals.
        /// </summary>
        /// <param name="other">Other.</param>
        /// <returns>True or false.</returns>
        protected bool Equals(CategoryInListDTO other)
        {
            // The static string.Equals compares ordinally and treats two nulls as equal, so null
            // and null match but null and "" do not.
            if (Id == other.Id && string.Equals(Name, other.Name) && ShowInPos.Equals(other.ShowInPos) && ShowInMenuConfiguration.Equals(other.ShowInMenuConfiguration) && string.Equals(GroupsSummary, other.GroupsSummary) && string.Equals(WorkplacesSummary, other.WorkplacesSummary) && string.Equals(TagsSummary, other.TagsSummary) && ParentCategoryId == other.ParentCategoryId && string.Equals(ParentCategory, other.ParentCategory))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <remarks>
        /// It’s important to override <see cref="Equals(object, object)"/> since that’s what’s going to be
        /// used when (for instance) your entities are stored in a <see cref="List{T}"/>. If we hadn’t overridden
        /// Equals() then a List would only match if given the SAME Category instance, whereas now it will match
        /// any instance which contains the same values as another.
        /// </remarks>
        ///
        /// <param name="obj">Another object to compare to.</param>
        ///
        /// <returns>
        /// True if <paramref name="obj"/> and this instance are the same type and represent the same value;
        /// otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Checks run in order: null, then same reference, then exact runtime type, then the
            // member comparison.
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((CategoryInListDTO)obj);
        }

        /// <summary>Returns the hash code for this instance.</summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Multiplying by 397 can overflow int. The unchecked block makes it wrap instead of
            // throwing.
            unchecked
            {
                // String hash codes are randomized per process in .NET, so this value must not be
                // stored or sent elsewhere.
                int hashCode = Id;
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                // bool.GetHashCode is 1 for true. For example, Id 3 with a null Name gives 1191,
                // and ShowInPos true then gives (1191 * 397) ^ 1 = 472827 ^ 1 = 472826.
                hashCode = (hashCode * 397) ^ ShowInPos.GetHashCode();
                hashCode = (hashCode * 397) ^ ShowInMenuConfiguration.GetHashCode();
                // A null summary adds 0, which stays consistent with Equals treating two nulls as
                // equal.
                hashCode = (hashCode * 397) ^ (GroupsSummary != null ? GroupsSummary.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (WorkplacesSummary != null ? WorkplacesSummary.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (TagsSummary != null ? TagsSummary.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ParentCategoryId;
                hashCode = (hashCode * 397) ^ (ParentCategory != null ? ParentCategory.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}

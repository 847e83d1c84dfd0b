/*
 * Carries a product's id, name, family name and category summary as they appear inside a group.
 * Equality and hashing cover all four members.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class ProductInGroupDTO : IWithIdentity
    {
        #region Constructors
        public ProductInGroupDTO()
        {
            Id = 0;
            Name = string.Empty;
            FamilyName = string.Empty;
            CategorySummary = string.Empty;
        }

        /// <summary>
        /// Stores the arguments exactly as given, so null strings are possible. Equals handles null
        /// through the static object.Equals, and GetHashCode counts a null string as 0.
        /// </summary>
        public ProductInGroupDTO(int id, string name, string familyName, string categorySummary)
        {
            Id = id;
            Name = name;
            FamilyName = familyName;
            CategorySummary = categorySummary;
        }
        #endregion

        #region Properties
        public int Id { get; set; }
        public string Name { get; set; }
        public string FamilyName { get; set; }
        public string CategorySummary { get; set; }
        #endregion

        /// <summary>
        /// Equal only when Id and all three strings match. String comparison goes through
        /// object.Equals, which for strings is ordinal and case-sensitive, so "Pizza" and "pizza"
        /// differ.
        /// </summary>
        public bool Equals(ProductInGroupDTO obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.Id == Id && Equals(obj.Name, Name) && Equals(obj.FamilyName, FamilyName) && Equals(obj.CategorySummary, CategorySummary);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The type is compared against ProductInGroupDTO itself, so an instance of a subclass
            // never compares equal.
            if(obj.GetType() != typeof(ProductInGroupDTO)) return false;
            return Equals((ProductInGroupDTO) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = Id;
                result = (result*397) ^ (Name != null ? Name.GetHashCode() : 0);
                result = (result*397) ^ (FamilyName != null ? FamilyName.GetHashCode() : 0);
                result = (result*397) ^ (CategorySummary != null ? CategorySummary.GetHashCode() : 0);
                return result;
            }
        }
    }
}

/*
 * Holds an id, name, family name and category summary.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SaleFormatInGroupDTO : IWithIdentity
    {
        /// <summary>
        /// The parameterless constructor starts every string empty; the four-argument one below
        /// stores its arguments as given, so nulls passed in stay null.
        /// </summary>
        public SaleFormatInGroupDTO()
        {
            Id = 0;
            Name = string.Empty;
            FamilyName = string.Empty;
            CategorySummary = string.Empty;
        }

        public SaleFormatInGroupDTO(int id, string name, string familyName, string categorySummary)
        {
            Id = id;
            Name = name;
            FamilyName = familyName;
            CategorySummary = categorySummary;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string FamilyName { get; set; }
        public string CategorySummary { get; set; }
    }
}

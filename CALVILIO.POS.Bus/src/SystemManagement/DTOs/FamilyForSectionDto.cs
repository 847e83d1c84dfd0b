/*
 * Pairs a family id with its name; a new instance holds 0 and an empty string.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class FamilyForSectionDTO
    {
        public FamilyForSectionDTO()
        {
            Id = 0;
            Name = "";
        }

        public int Id { get; set; }
        
        public string Name { get; set; }
    }
}

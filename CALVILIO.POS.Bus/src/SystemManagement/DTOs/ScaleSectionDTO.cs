/*
 * Links a scale section name to a family; it starts with an empty name and a new
 * FamilyForSectionDTO.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class ScaleSectionDTO
{
    public ScaleSectionDTO()
    {
        Section = "";
        Family = new FamilyForSectionDTO();
    }
    public string Section { get; set; }
    public FamilyForSectionDTO Family { get; set; }
}

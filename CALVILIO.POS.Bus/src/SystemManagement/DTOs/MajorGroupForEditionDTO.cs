/*
 * Pairs a major group's translatable name with the families assigned to it and the full list of
 * families available to choose from. The constructor leaves the name as a new object and both
 * arrays empty.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

using global::CALVILIO.Common;

public class MajorGroupForEditionDTO : IWithIdentity
{
    public int Id { get; set; }
    public TranslatableStringDTO Name { get; set; }

    public FamilyInListDTO[] Families { get; set; }
    public FamilyInListDTO[] ExistingFamilies { get; set; }


    public MajorGroupForEditionDTO()
    {
        this.Id = 0;
        this.Name = new TranslatableStringDTO();
        this.Families = [];
        this.ExistingFamilies = [];
    }
}

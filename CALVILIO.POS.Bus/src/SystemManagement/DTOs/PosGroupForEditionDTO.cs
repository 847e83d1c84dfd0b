/*
 * An editable POS group: id, name and one chosen workplace, with an array of workplace rows of the
 * same type; fresh values are empty, never null.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class PosGroupForEditionDTO : IWithIdentity
{
    public PosGroupForEditionDTO()
    {
        Id = 0;
        Name = string.Empty;
        Workplace = new WorkplaceInListDTO();
        ExistingWorkplaces = new WorkplaceInListDTO[] {};
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public WorkplaceInListDTO Workplace { get; set; }
    public WorkplaceInListDTO[] ExistingWorkplaces { get; set; }
}

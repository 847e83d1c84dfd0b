/*
 * Represents a product group in a sortable list through ISortableDTO and IWithIdentity. It has the
 * same Id, Name and TypeName members as SortableProductDTO.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SortableProductGroupDTO : ISortableDTO,IWithIdentity
{

    public SortableProductGroupDTO()
    {
        Id = 0;
        Name = string.Empty;
        TypeName = string.Empty;
    }

    public int Id
    {
        get;
        set;
    }
    public string Name
    {
        get;
        set;
    }
    public string TypeName
    {
        get;
        set;
    }
}

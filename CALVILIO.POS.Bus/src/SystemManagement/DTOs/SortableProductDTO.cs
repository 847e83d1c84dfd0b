/*
 * Represents a product in a sortable list through ISortableDTO and IWithIdentity, with Id, Name
 * and TypeName. It has the same members as SortableProductGroupDTO, and its strings start empty.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.Common;


namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SortableProductDTO:ISortableDTO,IWithIdentity
    {

        public SortableProductDTO()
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
}

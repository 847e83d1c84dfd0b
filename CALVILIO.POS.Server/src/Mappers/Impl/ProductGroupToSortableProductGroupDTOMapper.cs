/*
 * Maps a product group into a sortable entry with its id, name and class name.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductGroupToSortableProductGroupDTOMapper : IMapper<IProductGroup, SortableProductGroupDTO>
    {
        public SortableProductGroupDTO Map(IProductGroup source)
        {
            return new SortableProductGroupDTO()
            {
                Id = source.Id,
                Name = source.Name,
                TypeName = source.GetType().Name,
            };
        }
    }
}

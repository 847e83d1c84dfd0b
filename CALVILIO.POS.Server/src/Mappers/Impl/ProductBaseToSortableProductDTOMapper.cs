/*
 * Turns any ProductBase into a sortable entry that carries its id and name.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductBaseToSortableProductDTOMapper : IMapper<ProductBase, SortableProductDTO>
    {
        public SortableProductDTO Map(ProductBase source)
        {
            return new SortableProductDTO()
            {
                Id = source.Id,
                Name = source.Name,
                TypeName = "Product"
            };
        }
    }
}

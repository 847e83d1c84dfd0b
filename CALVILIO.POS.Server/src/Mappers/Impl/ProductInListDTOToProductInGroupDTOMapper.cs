/*
 * Copies a product list item's id, name, category summary and family into the DTO used for
 * products inside a group.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductInListDTOToProductInGroupDTOMapper : IMapper<ProductInListDTO, ProductInGroupDTO>
    {
        public ProductInGroupDTO Map(ProductInListDTO source)
        {
            return new ProductInGroupDTO
            {
                Id = source.Id,
                Name = source.Name,
                CategorySummary = source.CategorySummary,
                FamilyName = source.Family
            };
        }
    }
}

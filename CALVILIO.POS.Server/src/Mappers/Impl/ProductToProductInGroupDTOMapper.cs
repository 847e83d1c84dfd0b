/*
 * Flattens a catalogue product into its in-group entry: id, name, category summary and family
 * name.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductToProductInGroupDTOMapper : IMapper<Product, ProductInGroupDTO>
    {
        public ProductInGroupDTO Map(Product source)
        {
            // Product.Family is read without a null check, so the product must have a family to be
            // mapped here.
            return new ProductInGroupDTO()
            {
                Id = source.Id,
                Name = source.Name,
                CategorySummary = source.CategorySummary,
                FamilyName = source.Family.Name
            };
        }
    }
}

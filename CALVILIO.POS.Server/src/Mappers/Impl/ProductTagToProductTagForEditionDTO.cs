/*
 * Builds the editable form of a product tag: its id and name, plus the tag image's content and id
 * fetched by the tag's image id.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductTagToProductTagForEditionDTO(IImageDAO dao) : IMapper<ProductTag, ProductTagForEditionDTO>
    {
        private readonly IImageDAO dao = dao;

        public ProductTagForEditionDTO Map(ProductTag source)
        {
            // A null lookup gives an empty content collection and Guid.Empty, so the editor
            // receives values rather than nulls.
            var image = dao.FindById(source.ImageId);
            return new ProductTagForEditionDTO
            {
                Id = source.Id,
                Name = source.Name,
                ImageContent = image == null ? [] : image.Content,
                ImageId = image == null ? Guid.Empty : image.Id
            };
        }
    }
}

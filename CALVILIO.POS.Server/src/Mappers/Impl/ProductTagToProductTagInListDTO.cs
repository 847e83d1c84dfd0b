/*
 * Builds a tag list row with the tag's id, name and image content from the image DAO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductTagToProductTagInListDTO(IImageDAO dao) : IMapper<ProductTag, ProductTagInListDTO>
    {
        private readonly IImageDAO dao = dao;

        public ProductTagInListDTO Map(ProductTag source)
        {
            // Only the content is kept, without the image id; a null lookup gives an empty content
            // collection.
            var image = dao.FindById(source.ImageId);
            return new ProductTagInListDTO
            {
                Id = source.Id,
                Name = source.Name,
                ImageContent = image == null ? [] : image.Content
            };
        }
    }
}

/*
 * Maps a product tag into its DTO, taking the name from the tag and the image content and id from
 * the image DAO lookup.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductTagToProductTagDTOMapper(IImageDAO dao) : IMapper<ProductTag, ProductTagDTO>
    {
        private readonly IImageDAO dao = dao;

        public ProductTagDTO Map(ProductTag source)
        {
            // A null lookup gives an empty content collection and Guid.Empty.
            var image = dao.FindById(source.ImageId);
            return new ProductTagDTO
            {
                Name = source.Name,
                ImageContent = image == null ? [] : image.Content,
                ImageId = image == null ? Guid.Empty : image.Id
            };
        }
    }
}
